/*
 * Numbers each UI window with a fixed integer id. Every value is set explicitly, so adding or
 * reordering members never shifts an existing key.
 */
namespace UIFrameWork
{
    /// <summary>
    /// Window ids; each value is the key of the window's view path in UIResourceDefine.windowPrefabPath.
    /// </summary>
    public enum WindowID
    {
        WindowID_Tips = 1,
        WindowID_MessageBox = 2,
        WindowID_Notice = 3,
        WindowID_CreateName = 4,
        WindowID_Loading = 5,
        WindowID_Login = 6,
        WindowID_Mail = 7,
        WindowID_MainMenu = 8,
        WindowID_MainGame = 9,
        WindowID_Monsters = 10,
        WindowID_PlayerInfo = 11,
        WindowID_Rank = 12,
        WindowID_Settlement = 13,
        WindowID_Setting = 14,
        WindowID_Share = 15,
        WindowID_SignIn = 16,
        WindowID_Task = 17,
        WindowID_RewardPopup = 18,
        WindowID_Reconnection = 19,
        WindowID_MatchRoom = 20,
        WindowID_Guidance = 21,
        /// <summary>
        /// Values skip 22, so the 24 members span 1 to 25 and the highest id is not the member
        /// count.
        /// </summary>
        WindowID_Grade = 23,
        WindowID_GradeSettlement = 24,
        WindowID_SeasonSettlement = 25,
    }
}
