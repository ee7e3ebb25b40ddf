/*
 * Shows the season result: last season's grade, the current grade, and the reward for last
 * season's grade. ShowWindow starts the scale-in tween and calls Init, which resolves both GRADE
 * records from CurrentPlayer. Init fills icons, names and level pips through ShowData and sets the
 * receive button state from last_dan. Pressing receive sends a settlement request through
 * CoreDataManager, and ReceiveSuccess takes a ladder reward answer, builds a single reward, opens
 * the reward popup and hides this window. The close button hides the window with a tween.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UIFrameWork;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISeasonSettlement : UIBaseWindow, IWindowAnimation
{
    private Text c_txt_01;
    private Text c_txt_02;
    private Text c_txt_03;
    private Text c_txt_04;

    /// <summary>
    /// Button labels: c_str_01 is shown by SetBtnState(false), and c_str_02 is shown together with
    /// the grey material by SetBtnState(true).
    /// </summary>
    private string c_str_01;
    private string c_str_02;

    public Transform winScale;
    public Button btn_Close;
    public Button btn_receive;
    public Text txt_historyGradeName;
    public Image img_historyGradeIcon;

    public Text txt_currGradeName;
    public Image img_currGradeIcon;

    public Text txt_rewardCount;

    /// <summary>
    /// Three pip images per grade; SetGradeLevel shows one, two or three of them from dan_num.
    /// </summary>
    public RectTransform img_currlevel_1;
    public RectTransform img_currlevel_2;
    public RectTransform img_currlevel_3;
    public RectTransform img_historylevel_1;
    public RectTransform img_historylevel_2;
    public RectTransform img_historylevel_3;

    /// <summary>
    /// Grade records resolved in Init: the current one from seasonhonormax, the history one from
    /// last_dan.
    /// </summary>
    private GRADE gradeCurrData;
    private GRADE gradeHistoryData;
    public Text txt_btnName;

    /// <summary>
    /// Fields of the last-season reward string split on commas, filled by ShowData.
    /// </summary>
    private string[] tempStr;

    protected override void SetWindowId()
    {
        ID = WindowID.WindowID_SeasonSettlement;
    }

    /// <summary>
    /// Looks up every widget by child name and fills the fixed labels once; c_txt_01 and c_txt_04
    /// both take text 3006. Listeners are cleared before adding, so the buttons hold only the
    /// handlers set here.
    /// </summary>
    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        InitWindowCoreData();

        btn_Close = GameUtility.FindDeepChild<Button>(gameObject, "btn_close");
        btn_receive = GameUtility.FindDeepChild<Button>(gameObject, "btn_receive");
        txt_historyGradeName = GameUtility.FindDeepChild<Text>(gameObject, "txt_historyGradeName");
        txt_currGradeName = GameUtility.FindDeepChild<Text>(gameObject, "txt_currGradeName");
        txt_rewardCount = GameUtility.FindDeepChild<Text>(gameObject, "txt_rewardCount");
        img_historyGradeIcon = GameUtility.FindDeepChild<Image>(gameObject, "img_historyGradeIcon");
        img_currGradeIcon = GameUtility.FindDeepChild<Image>(gameObject, "img_currGradeIcon");
        img_currlevel_1 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_currlevel_1");
        img_currlevel_2 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_currlevel_2");
        img_currlevel_3 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_currlevel_3");
        img_historylevel_1 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_historylevel_1");
        img_historylevel_2 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_historylevel_2");
        img_historylevel_3 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_historylevel_3");

        c_txt_01 = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_01");
        c_txt_02 = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_02");
        c_txt_03 = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_03");
        c_txt_04 = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_04");

        txt_btnName = GameUtility.FindDeepChild<Text>(gameObject, "txt_btnName");

        c_txt_01.text = Singleton<CoreStaticData>.GetInstance().GetText(3006);
        c_txt_02.text = Singleton<CoreStaticData>.GetInstance().GetText(3004);
        c_txt_03.text = Singleton<CoreStaticData>.GetInstance().GetText(3005);
        c_txt_04.text = Singleton<CoreStaticData>.GetInstance().GetText(3006);
        c_str_01 = Singleton<CoreStaticData>.GetInstance().GetText(3007);
        c_str_02 = Singleton<CoreStaticData>.GetInstance().GetText(2506);

        btn_Close.onClick.RemoveAllListeners();
        btn_Close.onClick.AddListener(() =>
        {
            Hide();
        });

        btn_receive.onClick.RemoveAllListeners();
        btn_receive.onClick.AddListener(() =>
        {
            SendRewardEvent();
        });
    }

    /// <summary>
    /// Only the window type is set; the rest of windowData keeps whatever base.InitWindowCoreData
    /// set.
    /// </summary>
    protected override void InitWindowCoreData()
    {
        base.InitWindowCoreData();

        windowData.windowType = UIWindowType.PopUp;
    }

    /// <summary>
    /// IsLock is false while the enter tween runs and set true when it ends. Init runs right after
    /// the tween starts, so the content is filled while the window is still scaling in.
    /// </summary>
    public override void ShowWindow(BaseWindowContextData contextData = null)
    {
        base.ShowWindow(contextData);
        IsLock = false;
        EnterAnimation(() =>
        {
            winScale.DOScale(new UnityEngine.Vector3(1, 1, 1), 0.08f);
            IsLock = true;
        });
        Init();
    }

    /// <summary>
    /// last_dan is used as a grade id, while seasonhonormax goes through GetGradeDataBySatiation. A
    /// last_dan above 0 gives the normal button with c_str_01; 0 or less shows it grey with
    /// c_str_02.
    /// </summary>
    public void Init()
    {
        gradeHistoryData = Singleton<RankDataManager>.GetInstance().GetGradeDataById((int)CoreDataManager.instance.CurrentPlayer.last_dan);
        gradeCurrData = Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax);

        ShowData();
        if (CoreDataManager.instance.CurrentPlayer.last_dan > 0)
        {
            SetBtnState(false);
        }
        else
        {
            SetBtnState(true);
        }
    }

    /// <summary>
    /// Both grade records must be set by Init first; their icon and name ids are resolved through
    /// resourceDic and GetText.
    /// </summary>
    public void ShowData()
    {
        img_currGradeIcon.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite(Singleton<CoreStaticData>.GetInstance().resourceDic[gradeCurrData.dan_icon].resource);
        img_historyGradeIcon.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite(Singleton<CoreStaticData>.GetInstance().resourceDic[gradeHistoryData.dan_icon].resource);
        txt_historyGradeName.text = Singleton<CoreStaticData>.GetInstance().GetText(gradeHistoryData.dan_name);
        txt_currGradeName.text = Singleton<CoreStaticData>.GetInstance().GetText(gradeCurrData.dan_name);

        //根据上赛季所在段位读取奖励
        tempStr = (gradeHistoryData.dan_reward).ToString().Split(new char[] { ',' });
        // dan_reward is read as type,count and only the count is shown; for example "1,500" shows
        // 500. A string with no comma has no index 1 and throws here.
        txt_rewardCount.text = tempStr[1];

        // The pips for each grade are set separately by the same rule.
        SetGradeLevel(img_currlevel_1, img_currlevel_2, img_currlevel_3, gradeCurrData.dan_num);
        SetGradeLevel(img_historylevel_1, img_historylevel_2, img_historylevel_3, gradeHistoryData.dan_num);
    }

    /// <summary>
    /// true means grey material and c_str_02; false means no material and c_str_01. The label
    /// changes only when btn_receive exists.
    /// </summary>
    public void SetBtnState(bool value)
    {
        if (value)
        {
            if (btn_receive != null)
            {
                btn_receive.image.material = Singleton<CoreStaticData>.GetInstance().btnGrey;
                txt_btnName.text = c_str_02;
            }
        }
        else
        {
            if (btn_receive != null)
            {
                btn_receive.image.material = null;
                txt_btnName.text = c_str_01;
            }
        }
    }

    /// <summary>
    /// num picks the pips: 1 shows the first; 2 shows the second and third, moved to x -10 and +10;
    /// 3 shows all three; any other value hides all. Case 3 does not reset positions, so after a 2
    /// the second and third pips keep those offsets.
    /// </summary>
    public void SetGradeLevel(RectTransform rect_01, RectTransform rect_02, RectTransform rect_03, int num)
    {
        if (rect_01 != null && rect_02 != null && rect_03 != null)
        {
        }
        if (num == 1)
        {
            SetObjActive(rect_01.gameObject, true);
            SetObjActive(rect_02.gameObject, false);
            SetObjActive(rect_03.gameObject, false);
        }
        else if (num == 2)
        {
            SetObjActive(rect_01.gameObject, false);
            SetObjActive(rect_02.gameObject, true);
            SetObjActive(rect_03.gameObject, true);
            rect_02.anchoredPosition3D = new Vector3(-10.0f, 0, 0);
            rect_03.anchoredPosition3D = new Vector3(10.0f, 0, 0);
        }
        else if (num == 3)
        {
            SetObjActive(rect_01.gameObject, true);
            SetObjActive(rect_02.gameObject, true);
            SetObjActive(rect_03.gameObject, true);
        }
        else
        {
            SetObjActive(rect_01.gameObject, false);
            SetObjActive(rect_02.gameObject, false);
            SetObjActive(rect_03.gameObject, false);
        }
    }

    /// <summary>
    /// The button stays clickable in the grey state, so this check on last_dan, together with
    /// CoreDataManager being instanced, decides whether a request is sent.
    /// </summary>
    public void SendRewardEvent()
    {
        if (CoreDataManager.instance.CurrentPlayer.last_dan > 0)
        {
            if (CoreDataManager.IsInstanced)
            {
                CoreDataManager.instance.SendSeasonSettlement(CoreDataManager.instance.CurrentPlayer.last_dan);
            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Shows the reward, which also hides this window, then sets the grey state with c_str_02.
    /// </summary>
    public void ReceiveSuccess(monster.oSERVER_MSG_LADDER_REWARD_AWS info)
    {
        ShowRewardSuccess(info);

        SetBtnState(true);
    }

    /// <summary>
    /// Reads the reward from the grade named by the answer's dan_lv, not from last_dan. Example:
    /// "1,500" becomes one RewardInfo with type value 1 and count 500, marked eGiveType.reward. Any
    /// parse or index failure is swallowed, so no popup appears, but this window still hides at the
    /// end.
    /// </summary>
    public void ShowRewardSuccess(monster.oSERVER_MSG_LADDER_REWARD_AWS info)
    {
        string _strReward = Singleton<RankDataManager>.GetInstance().GetGradeDataById(info.dan_lv).dan_reward;
        try
        {
            List<RewardInfo> rewards = new List<RewardInfo>();
            string[] rewardstrs = _strReward.Split(',');
            rewards.Add(new RewardInfo((eRewardType)int.Parse(rewardstrs[0]), int.Parse(rewardstrs[1]), eGiveType.reward));

            //奖励金币数据统计
            if ((eRewardType)int.Parse(rewardstrs[0]) == eRewardType.coin)
            {
                // Coin rewards are recorded here through CoinGetInfo, apart from the statistics
                // the reward popup records when it shows the entry.
                Singleton<DataStatisticsManager>.GetInstance().CoinGetInfo(int.Parse(rewardstrs[1]), Umeng.GA.BonusSource.System);
            }

            RewardContentData contentData = new RewardContentData(rewards);

            ShowWindowData showWindowData = new ShowWindowData();
            showWindowData.contextData = contentData;
            // The popup receives the list through RewardContentData and works through it entry by
            // entry.
            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_RewardPopup, showWindowData);
        }
        catch
        {
        }
        // Runs whether or not the popup opened.
        UICenterMasterManager.Instance.HideWindow(ID);
    }

    /// <summary>
    /// Skips SetActive when the object is already in the wanted state.
    /// </summary>
    private void SetObjActive(GameObject obj, bool value)
    {
        if (obj.activeSelf != value)
        {
            obj.SetActive(value);
        }
    }

    /// <summary>
    /// Scales from zero to 1.15 over 0.1 s, and onComplete runs once. ShowWindow's callback then
    /// settles the scale to 1 over 0.08 s.
    /// </summary>
    public void EnterAnimation(Action onComplete)
    {
        winScale.transform.localScale = Vector3.zero;
        winScale.transform.DOScale(Vector3.one * 1.15f, 0.1f).OnComplete(() =>
        {
            if (onComplete != null)
            {
                onComplete();
                onComplete = null;
            }
        });
    }

    public void QuitAnimation(Action onComplete)
    {
    }

    public void ResetAnimation()
    {
    }

    /// <summary>
    /// Same close sequence as the reward popup but with a 0.1 s punch: punch by 0.15, shrink to
    /// half size in 0.03 s, then hide this window id.
    /// </summary>
    private void Hide()
    {
        winScale.DOPunchScale(Vector3.one * 0.15f, 0.1f, 1, 0.08f).OnComplete(() =>
        {
            winScale.DOScale(Vector3.one * 0.5f, 0.03f).OnComplete(() =>
            {
                UICenterMasterManager.Instance.HideWindow(ID);
            });
        });
    }
}
