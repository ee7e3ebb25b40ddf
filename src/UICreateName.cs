/*
 * Lets the player type or randomly pick a nickname and submit it to create a character. On awake
 * the window finds its controls by child name, wires the start button to Login and the random
 * button to RandomName, and sets the localized labels. Every time the window is shown, it prefills
 * a random name. Login checks the name, shows the loading window, registers the character-info
 * push callback and then sends the create request; that callback hides the loading window.
 * m_lastValue holds the last accepted text, so an edit that goes over the byte limit is rolled
 * back to it.
 */
using UnityEngine;
using System.Text;
using UIFrameWork;
using UnityEngine.UI;
using System;
using ProtoBuf;

public class UICreateName : UIBaseWindow {
    public InputField inputField;
    public Button btn_start;
    public Button btn_randomName;
    public Text titleText;
    public Text txt_start;

    private string m_lastValue = string.Empty;
    protected override void SetWindowId() {
        ID = WindowID.WindowID_CreateName;
    }

    public override void InitWindowOnAwake() {
        base.InitWindowOnAwake();
        InitWindowCoreData();
        inputField = GameUtility.FindDeepChild<InputField>(this.gameObject, "InputField");
        btn_start = GameUtility.FindDeepChild<Button>(this.gameObject, "N_Btn_Login");
        btn_randomName = GameUtility.FindDeepChild<Button>(this.gameObject, "N_Btn_Random");
        btn_start.onClick.AddListener(
                () => {
                    Login();
                }
            );
        btn_randomName.onClick.RemoveAllListeners();
        btn_randomName.onClick.AddListener(() => {
            Singleton<DataStatisticsManager>.GetInstance().GuidancePlayerMisson(4);
            RandomName();
        });
        txt_start = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_start");
        titleText = GameUtility.FindDeepChild<Text>(this.gameObject, "titleText");
        titleText.text = Singleton<CoreStaticData>.GetInstance().GetText(1503);

        txt_start.text = Singleton<CoreStaticData>.GetInstance().GetText(1504);
    }

    public override void ShowWindow(BaseWindowContextData contextData = null) {
        base.ShowWindow(contextData);
        RandomName();
    }

    public void Login() {
        // An empty name or one that fails CheckName shows a hint and returns before the loading
        // window opens or the callback is registered.
        if (inputField.text == string.Empty || inputField.text == string.Empty ||!CheckName(inputField.text)) {
            UICenterMasterManager.Instance.ShowHintWindow(Singleton<CoreStaticData>.GetInstance().GetText(1507), Singleton<CoreStaticData>.GetInstance().GetText(1601));
            return;
        }

        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Loading);

        // The callback is registered before the request is sent, so it is already in place when
        // the push reply arrives.
        RegisterUIEvent();

        CoreDataManager.instance.SendCreatPlayer(inputField.text);
    }

    private bool CheckName(string content) {
        // Length is counted in bytes of Encoding.Default, not in characters. Under a multi-byte
        // encoding, five 3-byte characters make 15 bytes and fail the 14-byte limit.
        int length = Encoding.Default.GetBytes(content).Length;
        if (length > 0 && length <= 14) {
            return true;
        } else {
            return false;
        }
    }

    public void OnEditerName() {
        // Uses the same 14-byte limit as CheckName. Text over the limit is replaced by the last
        // accepted value, so it never stays over the limit after this runs.
        if (Encoding.Default.GetBytes(inputField.text).Length <= 14) {
            m_lastValue = inputField.text;
        } else {
            inputField.text = m_lastValue;
        }
    }

    public void OnNameEditer() {
        Singleton<DataStatisticsManager>.GetInstance().GuidancePlayerMisson(3);
    }

    // 注册事件回调
    private void RegisterUIEvent() {
        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.ServerProtoID.SERVER_MSG_CHARACTER_INFO_PUSH, CreatPlayerCallBack, true);
    }

    public void CreatPlayerCallBack(IExtensible msg) {
        UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Loading);
        Singleton<DataStatisticsManager>.GetInstance().GuidancePlayerMisson(5);
    }

    public void RandomName() {
        int count = Singleton<CoreStaticData>.GetInstance().nameDic.Count;
        // The integer Range excludes its upper bound, so a count of 100 yields an index from 0 to
        // 99.
        int index = UnityEngine.Random.Range(0, count);
        inputField.text = Singleton<CoreStaticData>.GetInstance().nameList[index].NickName;
        // Records the random name as accepted, so a later rollback in OnEditerName returns to it.
        m_lastValue = inputField.text;
    }

}
