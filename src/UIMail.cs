/*
 * Mail list popup. Each ShowWindow plays the scale-in animation, hides the detail panel and
 * rebuilds the list from CoreDataManager's mail list, unread mail first. The list feeds
 * UIWarpContent, which fills rows through onInitializeItem. Clicking a read mail shows its detail
 * at once. Clicking an unread one sends an open request, and OpenMailSuccess, given the mail id,
 * marks the row read, shows the detail of m_currMail and records any coin gain. m_currMail carries
 * the clicked mail from OpenMail to OpenMailSuccess, which takes only an id.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using Message;
using UIFrameWork;
using monster;

public class UIMail :UIBaseWindow,IWindowAnimation  {
    
    public Transform winScale;
    public Button btn_Close;

    public Text txt_mailTitle;
    public Text txt_mailDescribe;
    public Text txt_mailDay;
    public Text txt_mailAddresser;
    
    public Text c_txt_noMail01;

    public Transform tran_mailDetail;
    public UIWarpContent warpContent;
    public Transform tran_accessory;
    public Spine.Unity.SkeletonGraphic spine_mailReward;
    public Image img_mailRewardIcon;
    public Text txt_mailRewardCount;
    public Text txt_accessory;

    public Text c_txt_rewardDes;

    public RectTransform contentRectTran;

    public ContentSizeFitter sizeFitter;

    public Text c_txt_mailTile;

    /// <summary>
    /// Sorted copy used by the list; row indexes from UIWarpContent index into it.
    /// </summary>
    private List<oMailInfo> m_mailInfo;
    /// <summary>
    /// Mail last clicked; OpenMailSuccess shows the detail of this one.
    /// </summary>
    private oMailInfo m_currMail;
    /// <summary>
    /// Rows seen by onInitializeItem, used to find a row by mail id. It is cleared on each list
    /// rebuild and filled again as rows are initialized.
    /// </summary>
    private List<MailItem> m_mailItems = new List<MailItem>();
    #region 类的关联
    protected override void SetWindowId() {
        ID = WindowID.WindowID_Mail;
    }
    #endregion 类的关联

    #region 类的初始化
    public override void InitWindowOnAwake() {
        base.InitWindowOnAwake();
        InitWindowCoreData();
        btn_Close = GameUtility.FindDeepChild<Button>(this.gameObject, "B_Btn_Close");
        txt_mailTitle = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_mailTitle");
        txt_mailDescribe = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_mailDescribe");
        txt_mailDay = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_mailDay");
        txt_mailRewardCount = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_mailRewardCount");
        img_mailRewardIcon = GameUtility.FindDeepChild<Image>(this.gameObject, "img_mailRewardIcon");
        warpContent = GameUtility.FindDeepChild<UIWarpContent>(this.gameObject, "mail_warpContent");
        tran_mailDetail = GameUtility.FindDeepChild<Transform>(this.gameObject, "tran_mailDetail");
        tran_accessory = GameUtility.FindDeepChild<Transform>(this.gameObject, "tran_accessory");
        spine_mailReward = GameUtility.FindDeepChild<Spine.Unity.SkeletonGraphic>(this.gameObject, "spine_mailReward");
        txt_accessory = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_accessory");
        contentRectTran = GameUtility.FindDeepChild<RectTransform>(this.gameObject, "contentRectTran");
        // The size fitter is taken from the same child as contentRectTran.
        sizeFitter = GameUtility.FindDeepChild<ContentSizeFitter>(this.gameObject, "contentRectTran");
        txt_mailAddresser = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_mailAddresser");

        c_txt_noMail01 = GameUtility.FindDeepChild<Text>(this.gameObject, "c_txt_noMail01");
        c_txt_mailTile = GameUtility.FindDeepChild<Text>(this.gameObject, "c_txt_mailTile");
        c_txt_rewardDes = GameUtility.FindDeepChild<Text>(this.gameObject, "c_txt_rewardDes");
        InitCTxt();
        // Added once on awake; Hide plays the exit animation before asking the manager to hide the
        // window.
        btn_Close.onClick.AddListener(() =>
        {
            Hide();
        });
    }
    void InitCTxt()
    {
        c_txt_mailTile.text = CoreStaticData.Instance.GetText(1702); //邮箱
        c_txt_rewardDes.text = CoreStaticData.Instance.GetText(2702); //领取奖励
        c_txt_noMail01.text = CoreStaticData.Instance.GetText(2705); //没有邮件
    }
    protected override void InitWindowCoreData() {
        base.InitWindowCoreData();
        windowData.windowType = UIWindowType.PopUp;
    }


    #endregion 类的初始化

    #region 类的主要功能
    public override void ShowWindow(BaseWindowContextData contextData = null) {
        base.ShowWindow(contextData);
        // IsLock stays false while the window grows and becomes true when the 0.1s grow ends, just
        // as the 0.08s settle back to scale 1 starts.
        IsLock = false;
        EnterAnimation(() => {
            winScale.DOScale(new Vector3(1, 1, 1), 0.08f);
            IsLock = true;
        });
       
        HideMailDetailInfo();
        ShowMailItem();
    }
    #endregion 类的主要功能


    #region IWindowAnimation interface

    /// <summary>
    /// 入场动画
    /// </summary>
    public void EnterAnimation(Action onComplete) {
        // Starts from zero and grows to 1.15 over 0.1s. The settle to 1 is left to the callback,
        // which ShowWindow supplies, and the callback runs only once.
        winScale.transform.localScale = Vector3.zero;
        winScale.DOScale(Vector3.one * 1.15f, 0.1f).OnComplete(delegate () {
            if (onComplete != null) {
                onComplete();
                onComplete = null;
            }
        });
    }

    public void QuitAnimation(Action onComplete) {

    }

    public void ResetAnimation() {

    }

    #endregion

    #region 类的方法

    private void Hide() {
        // A 0.15s punch is followed by a 0.03s shrink to half size. The manager hides the window
        // only after both have finished, about 0.18s after the click.
        winScale.DOPunchScale(Vector3.one * 0.15f, 0.15f, 1, 0.08f).OnComplete(delegate () {
            winScale.DOScale(Vector3.one * 0.5f, 0.03f).OnComplete(delegate () {

                UIFrameWork.UICenterMasterManager.Instance.HideWindow(ID);
            });
        });
    }

    void ShowMailItem() {
        HideMailDetailInfo();
        m_mailItems.Clear();
     // The mail list is read on every show, so changes made while the window was closed appear on
     // the next show.
     m_mailInfo= sortMailInfo(CoreDataManager.instance.mailInfo.MailList);
        if (m_mailInfo.Count == 0)
        {
            c_txt_noMail01.gameObject.SetActive(true);
        }
        else
        {
            c_txt_noMail01.gameObject.SetActive(false);
        }
        // The prefab path and row callback are set before Init, which takes the row count.
        warpContent.goItemPrefabPath = "MailItem";
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(m_mailInfo.Count);
    }

    /// <summary>
    /// Stable partition: unread mail first, then read mail, each group keeping its original order.
    /// Example: read A, unread B, read C, unread D gives B, D, A, C. The input list is not changed.
    /// </summary>
    List<oMailInfo> sortMailInfo(List<oMailInfo> datas)
    {
        List<oMailInfo> temp = new List<oMailInfo>();
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].ReadFlag == false)
            {
                temp.Add(datas[i]);
            }
        }
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].ReadFlag == true)
            {
                temp.Add(datas[i]);
            }
        }
        return temp;
    }


    void onInitializeItem(GameObject go, int dataIndex)
    {
        MailItem item = go.GetComponent<MailItem>();
        if (item != null)
        {
            // _data is a new local on each call, so the click handler keeps the mail this row was
            // filled with.
            oMailInfo _data= m_mailInfo[dataIndex];
            // The Contains check keeps each row object in the list once, even when the same row is
            // filled more than once.
            if (!m_mailItems.Contains(item))
                m_mailItems.Add(item);
            item.SetMailId(_data.MailID);
            item.SetReadMark(_data.ReadFlag);
            item.SetTitle(_data.Title);
            item.SetDate(GetDate(_data.AuthorTime));
            item.AddBtnEvent(()=> {
                OpenMail(_data );
            });
        }
        else {
            IxrilorCustom.Debug.Error("can not get MailItem!!!");
        }
    }
    string GetDate(long time)
    {
        string date = "unknow";
        try
        {
            // Counts whole days between the mail time and the server's current time. Below 1 shows
            // the today text; otherwise it shows, for example, 3 followed by the days-ago text.
            // Any exception leaves "unknow".
            int days = Singleton<TimeTransform>.GetInstance().GetDelDays(time, CoreDataManager.instance.CurrServerTime);
            if (days < 1)
            {
                date= CoreStaticData.Instance.GetText(2703);//"今天";
            }
            else
            {
                date=days+ CoreStaticData.Instance.GetText(2704);//"天前";
            }
        }
        catch(Exception) {
            IxrilorCustom.Debug.Error("can not get mail time!");
        }
        return date;
    }
    
    void InitMailDetailInfo(oMailInfo info)
    {
        tran_mailDetail.gameObject.SetActive(true);
        
        txt_mailTitle.text = info.Title;
        txt_mailDescribe.text = info.Content;
        txt_mailAddresser.text = info.Addresser;
        txt_mailDay.text = Singleton<TimeTransform>.GetInstance().ConvertLocalIntDateTime(info.AuthorTime).ToShortDateString();
        // The reward row is hidden first so that a mail without an attachment does not keep the
        // previous mail's reward.
        tran_accessory.gameObject.SetActive(false);


        // Only a positive Accessory gets a reward row, and it is shown as coins of that amount.
        if(info.Accessory>0)
        {
            RewardInfo ri = new RewardInfo(eRewardType.coin, info.Accessory, eGiveType.reward);
            SetAccessory(ri);
        }
    }

    void SetAccessory(RewardInfo info)
    {
        tran_accessory.gameObject.SetActive(true);
        txt_accessory.text = CoreStaticData.Instance.GetText(2701);
        // Coin rewards show the icon and the count. Monster and skin rewards show a Spine preview
        // instead and leave the count text unchanged, and missing table entries leave the preview
        // as it was.
        switch (info.rewardType)
        {
            case eRewardType.coin:
                spine_mailReward.gameObject.SetActive(false);
                img_mailRewardIcon.gameObject.SetActive(true);
                txt_mailRewardCount.text = info.rewardNum.ToString();
                break;
            case eRewardType.monster:
                spine_mailReward.gameObject.SetActive(true);
                img_mailRewardIcon.gameObject.SetActive(false);
                if (CoreStaticData.Instance.MonsterSpineInfoDic.ContainsKey(info.rewardNum))
                {
                    InitializeUISpin(spine_mailReward, CoreStaticData.Instance.MonsterSpineInfoDic[info.rewardNum], "p1", "daiji");
                }
                break;
            case eRewardType.monsterSkin:
                spine_mailReward.gameObject.SetActive(true);
                img_mailRewardIcon.gameObject.SetActive(false);
                if (CoreStaticData.Instance.skinDic.ContainsKey(info.rewardNum)
                    && CoreStaticData.Instance.MonsterSpineInfoDic.ContainsKey(CoreStaticData.Instance.skinDic[info.rewardNum].CardID))
                {
                    // For skins, the skin entry gives the monster id used for the Spine data, and
                    // a resource id whose resource name is used as the skin name.
                    InitializeUISpin(spine_mailReward, CoreStaticData.Instance.MonsterSpineInfoDic[CoreStaticData.Instance.skinDic[info.rewardNum].CardID], CoreStaticData.Instance.resourceDic[CoreStaticData.Instance.skinDic[info.rewardNum].SkinResouce].resource, "daiji");
                }
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 始化界面spin
    /// </summary>
    /// <param name="skeletonGraphic">Skeleton graphic.</param>
    /// <param name="spineInfo">Spine info.</param>
    /// <param name="skinName">Skin name.</param>
    /// <param name="animationName">Animation name.</param>
    private void InitializeUISpin(Spine.Unity.SkeletonGraphic skeletonGraphic, CoreStaticData.ObjSpineInfo spineInfo, string skinName, string animationName)
    {
        // The skin name, data asset and material are set before Initialize(true), which rebuilds
        // the graphic from them; the animation is then looped on track 1.
        skeletonGraphic.initialSkinName = skinName;
        skeletonGraphic.skeletonDataAsset = spineInfo.spineData;
        skeletonGraphic.material = spineInfo.spineMat;
        skeletonGraphic.raycastTarget = false;
        skeletonGraphic.Initialize(true);
        skeletonGraphic.AnimationState.SetAnimation(1, animationName, true);
    }

    void HideMailDetailInfo()
    {
        tran_mailDetail.gameObject.SetActive(false);
    }
    /// <summary>
    /// Linear search over the initialized rows; returns the first row with that id, or null.
    /// </summary>
    MailItem GetMailItemById(long id) {
        foreach (MailItem item in m_mailItems) {
            if (item.mailId == id) {
                return item;
            }
        }
        return null;
    }
    #endregion 类的方法

    #region 功能方法

    public void OpenMail(oMailInfo mail)
    {
        m_currMail = mail;
        // A read mail needs no server round trip; for an unread mail no detail is shown until
        // OpenMailSuccess.
        if (mail.ReadFlag)
        {
            InitMailDetailInfo(m_currMail);
        }
        else
        {
            Singleton<CoreDataManager>.GetInstance().SendOpenMail(mail.MailID);
        }
    }

    public void OpenMailSuccess(long id)
    {
        MailItem item = GetMailItemById(id);
        // Without a row for the id, nothing is shown and no statistic is recorded.
        if (item == null)
        {
            IxrilorCustom.Debug.Error("can not find mailitem by id ,id is : " + id);
            return;
        }
        else
        {
            item.SetReadMark(true);
            InitMailDetailInfo(m_currMail);
            // The coin gain is recorded once, when the server has opened the mail and given its
            // reward, not each time the detail panel is shown.
            if (m_currMail.Accessory > 0)
            {
                DataStatisticsManager.Instance.CoinGetInfo(m_currMail.Accessory, Umeng.GA.BonusSource.System);
            }
        }
    }


    #endregion 功能方法

}
