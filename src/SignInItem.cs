/*
 * Drives one cell of a sign-in calendar: it toggles the monster display and fills the day label
 * with a text fetched by ID from CoreStaticData.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
/// <summary>
/// 签到节点
/// </summary>
public class SignInItem : MonoBehaviour
{

    /// <summary>
    /// 签到奖励图标
    /// </summary>
    public Image rewardIcon;
    /// <summary>
    /// 签到奖励数量
    /// </summary>
    public Text rewardCount;
    /// <summary>
    /// 签到印章
    /// </summary>
    public Image signInTagIcon;
    /// <summary>
    /// 签到时间
    /// </summary>
    public Text signInDay;
    /// <summary>
    /// 怪兽
    /// </summary>
    public GameObject ShowMonster;
    /// <summary>
    /// 背景
    /// </summary>
    public Image signInBg;
    /// <summary>
    /// 节点大奖
    /// </summary>
    public Image img_BigAward;
    public SkeletonGraphic monsterSG;

    /// <summary>
    /// 设置怪物节点激活状态
    /// </summary>
    /// <param name="value"></param>
    public void SetShowMonsterAct(bool value)
    {
        // ShowMonster has no null check, so it has to be assigned; SetActive runs only when the
        // state actually changes.
        if (ShowMonster.activeSelf != value)
        {
            ShowMonster.SetActive(value);
        }
    }
    /// <summary>
    /// 设置第几天
    /// </summary>
    /// <param name="day"></param>
    public void SetSignDay(int day)
    {
        // A missing label is skipped silently, and an inactive one is switched on before its text
        // is set.
        if (signInDay != null)
        {
            if (!signInDay.gameObject.activeSelf)
            {
                signInDay.gameObject.SetActive(true);
            }
            signInDay.text = this.GetSignDayText(day);
        }
    }
    /// <summary>
    /// 设置全面文本
    /// </summary>
    /// <param name="day"></param>
    /// <returns></returns>
    public string GetSignDayText(int day)
    {
        // The day-1 text is fetched up front as the default, so any day outside 1 to 7, such as 0
        // or 8, shows the same text as day 1.
        string _name = Singleton<CoreStaticData>.GetInstance().GetText(2403);
        // Days 1 to 7 map to text IDs 2403 to 2409 in order: day 5 gives 2407.
        switch (day)
        {
            case 1:
                _name = Singleton<CoreStaticData>.GetInstance().GetText(2403);
                break;
            case 2:
                _name = Singleton<CoreStaticData>.GetInstance().GetText(2404);
                break;
            case 3:
                _name = Singleton<CoreStaticData>.GetInstance().GetText(2405);
                break;
            case 4:
                _name = Singleton<CoreStaticData>.GetInstance().GetText(2406);
                break;
            case 5:
                _name = Singleton<CoreStaticData>.GetInstance().GetText(2407);
                break;
            case 6:
                _name = Singleton<CoreStaticData>.GetInstance().GetText(2408);
                break;
            case 7:
                _name = Singleton<CoreStaticData>.GetInstance().GetText(2409);
                break;
        }
        return _name;
    }
}
