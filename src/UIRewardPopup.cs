/*
 * Shows a queue of rewards one at a time in a popup. ShowWindow takes the reward list from a
 * RewardContentData context, and ShowRewardList displays and removes the first entry. Each press
 * of the close or confirm button either shows the next entry or, once the list is empty, plays a
 * shrink tween and asks UICenterMasterManager to hide the window. Coins use the plain panel with a
 * text line, while monsters and skins use the large panel with a Spine animation. Each shown
 * reward also feeds DataStatisticsManager, plays a sound and runs a scale-in tween that ends by
 * playing the star particles.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using monster;
using Spine.Unity;
using UIFrameWork;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using static Umeng.GA;

public class UIRewardPopup : UIBaseWindow, IWindowAnimation
{
    /// <summary>
    /// Pending rewards. After InitView it is the same list object the caller put in
    /// RewardContentData, so removing shown entries also shortens that list.
    /// </summary>
    private List<RewardInfo> m_rewardList = new List<RewardInfo>();

    /// <summary>
    /// Root transform that all open and close scale tweens act on; unlike the other fields, it is
    /// not looked up in InitWindowOnAwake.
    /// </summary>
    public Transform winScale;
    public Button btn_Close;
    public Transform tran_bigReward;
    public Text txt_rewardType;
    public Text txt_rewardCount;
    public Image img_rewardIcon;
    public SkeletonGraphic spine_reward;
    public ParticleSystem particle_stars;
    public Text txt_bigRewardTile;


    /// <summary>
    /// Panel used for coin rewards; tran_bigReward is the panel used for monster and skin rewards,
    /// and ShowOneReward turns one on and the other off.
    /// </summary>
    public Transform tran_commonReward;
    public Text txt_com_content;
    public Button btn_com_sure;
    public Text c_txt_01;
    public Text c_txt_02;

    protected override void SetWindowId()
    {
        ID = WindowID.WindowID_RewardPopup;
    }
    /// <summary>
    /// Replaces the widget references with children found by name anywhere under this object, so
    /// the names here must match the prefab hierarchy. Both buttons advance to the next reward
    /// through CloseRewardView.
    /// </summary>
    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        InitWindowCoreData();


        btn_Close = GameUtility.FindDeepChild<Button>(gameObject, "B_Btn_Close");
        btn_com_sure = GameUtility.FindDeepChild<Button>(gameObject, "btn_com_sure");
        img_rewardIcon = GameUtility.FindDeepChild<Image>(gameObject, "Img_Reward");
        txt_rewardType = GameUtility.FindDeepChild<Text>(gameObject, "Text_Type");
        txt_rewardCount = GameUtility.FindDeepChild<Text>(gameObject, "Text_Count");
        txt_bigRewardTile = GameUtility.FindDeepChild<Text>(gameObject, "txt_bigRewardTile");
        txt_com_content = GameUtility.FindDeepChild<Text>(gameObject, "txt_com_content");
        spine_reward = GameUtility.FindDeepChild<SkeletonGraphic>(gameObject, "spine_reward");
        particle_stars = GameUtility.FindDeepChild<ParticleSystem>(gameObject, "baoxing");
        tran_bigReward = GameUtility.FindDeepChild<Transform>(gameObject, "tran_bigReward");
        tran_commonReward = GameUtility.FindDeepChild<Transform>(gameObject, "tran_commonReward");

        c_txt_01 = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_01");
        c_txt_02 = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_02");
        // Fixed labels are filled once on awake, so c_txt_01 and c_txt_02 must be found before
        // this call.
        InitConstTxt();
        btn_Close.onClick.AddListener(() => { 
            CloseRewardView(); 
        });
        btn_com_sure.onClick.RemoveAllListeners();
        btn_com_sure.onClick.AddListener(() => {
            CloseRewardView();
        });
    }

    private void InitConstTxt()
    {
        c_txt_01.text = Singleton<CoreStaticData>.GetInstance().GetText(1620);
        c_txt_02.text = Singleton<CoreStaticData>.GetInstance().GetText(1504);
    }
    protected override void InitWindowCoreData()
    {
        base.InitWindowCoreData();

        windowData.windowType = UIWindowType.PopUp;
        windowData.showMode = UIWindowShowMode.DoNothing;
        windowData.colliderMode = UIWindowColliderMode.WithBg;
    }
    /// <summary>
    /// A null context, or one of another type, only runs the base show and leaves the panels as
    /// they were last filled.
    /// </summary>
    public override void ShowWindow(BaseWindowContextData contextData = null)
    {
        base.ShowWindow(contextData);
       
        RewardContentData Data = contextData as RewardContentData;
        if (Data != null)
        {
            InitView(Data);
        }
    }
    public void EnterAnimation(Action onComplete)
    {

    }
    /// <summary>
    /// Starts from zero scale and overshoots to 1.15 over 0.15 s. The callback is invoked once and
    /// the local reference is cleared after it runs.
    /// </summary>
    private void ShowRewardAnim(Action onComplete)
    {
        winScale.transform.localScale = Vector3.zero;
        winScale.transform.DOScale(Vector3.one * 1.15f, .15f).OnComplete(() =>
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
    /// Takes the list by reference and shows its first entry at once; later entries wait for the
    /// close or confirm button.
    /// </summary>
    void InitView(RewardContentData rewardData)
    {
        m_rewardList = rewardData.rewards;
        ShowRewardList();
    }
    /// <summary>
    /// Shows and removes the head of the list; an empty list does nothing. Example: with three
    /// rewards, the first is shown here and two remain for CloseRewardView.
    /// </summary>
    void ShowRewardList()
    {
        if (m_rewardList.Count > 0)
        {
            ShowOneReward(m_rewardList[0]);
            m_rewardList.RemoveAt(0);
        }
    }
    /// <summary>
    /// Fills the panel for one reward by type. A type other than coin, monster or monsterSkin skips
    /// all three branches but still gets the type name, sound and tween below. For coins rewardNum
    /// is the amount, for monsters a monster id, and for skins a skin id.
    /// </summary>
    private void ShowOneReward(RewardInfo info)
    {
        if (info.rewardType == eRewardType.coin)
        {
            tran_commonReward.gameObject.SetActive(true);
            tran_bigReward.gameObject.SetActive(false);

            // Example: rewardNum 500 gives the 1401 text followed by X500.
            txt_com_content.text = Singleton<CoreStaticData>.GetInstance().GetText(1401) + "X" + info.rewardNum;

            //奖励数据统计
            if (info.giveType == eGiveType.reward)
            {
                Singleton<DataStatisticsManager>.GetInstance().Bonus(info.rewardNum, BonusSource.System);
            }
        }
        else if (info.rewardType == eRewardType.monster)
        {
            tran_commonReward.gameObject.SetActive(false);
            tran_bigReward.gameObject.SetActive(true);

            txt_bigRewardTile.text = Singleton<CoreStaticData>.GetInstance().GetText(1627);

            spine_reward.gameObject.SetActive(true);
            img_rewardIcon.gameObject.SetActive(false);
            // If the monster id has no spine entry, the spine object is still activated but keeps
            // whatever it was last set up with.
            if (Singleton<CoreStaticData>.GetInstance().MonsterSpineInfoDic.ContainsKey(info.rewardNum))
            {
                InitializeUISpin(spine_reward, Singleton<CoreStaticData>.GetInstance().MonsterSpineInfoDic[info.rewardNum], "p1", "daiji");
            }

            txt_rewardCount.text = string.Empty;

            //奖励数据统计
            if (info.giveType == eGiveType.reward)
            {
                Singleton<DataStatisticsManager>.GetInstance().BonusItem(info.rewardNum, BonusSource.System);
            }

            // Runs for every monster reward, including ones not given as eGiveType.reward, and
            // reports the owned card count from CoreDataManager.
            Singleton<DataStatisticsManager>.GetInstance().MonsterOwnCount(CoreDataManager.instance.CurrentPlayer.ID, CoreDataManager.instance.MonsterInfo.CardInfo.Count);
        }
        else if (info.rewardType == eRewardType.monsterSkin)
        {
            tran_commonReward.gameObject.SetActive(false);
            tran_bigReward.gameObject.SetActive(true);

            txt_bigRewardTile.text = Singleton<CoreStaticData>.GetInstance().GetText(1628);

            spine_reward.gameObject.SetActive(true);
            img_rewardIcon.gameObject.SetActive(false);

            // Both the skin id and its monster's CardID must be present before the spine is set
            // up. The skin name comes from resourceDic via SkinResouce and is used as the Spine
            // skin instead of p1.
            if (Singleton<CoreStaticData>.GetInstance().skinDic.ContainsKey(info.rewardNum) && Singleton<CoreStaticData>.GetInstance().MonsterSpineInfoDic.ContainsKey(Singleton<CoreStaticData>.GetInstance().skinDic[info.rewardNum].CardID))
            {
                InitializeUISpin(spine_reward, Singleton<CoreStaticData>.GetInstance().MonsterSpineInfoDic[Singleton<CoreStaticData>.GetInstance().skinDic[info.rewardNum].CardID],
              Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().skinDic[info.rewardNum].SkinResouce].resource, "daiji");
            }

            txt_rewardCount.text = string.Empty;

            //奖励数据统计
            if (info.giveType == eGiveType.reward)
            {
                Singleton<DataStatisticsManager>.GetInstance().BonusItem(info.rewardNum, BonusSource.System);
            }

            // Like the monster branch, the owned skin count is reported for every skin reward,
            // whatever its giveType.
            Singleton<DataStatisticsManager>.GetInstance().SkinOwnCount(CoreDataManager.instance.CurrentPlayer.ID, CoreDataManager.instance.MonsterSkinInfo.SkinInfo.Count);
        }

        SoundManager.instance.PlaySound(2047);
        // Set for every type after the branch. GetRewardTypeName indexes its dictionaries
        // directly, so the id must exist there.
        txt_rewardType.text = GetRewardTypeName(info.rewardType, info.rewardNum);

        // After the overshoot, the window settles back to scale 1 over 0.1 s while the star
        // particles play.
        ShowRewardAnim(() =>
        {
            winScale.DOScale(new UnityEngine.Vector3(1, 1, 1), 0.1f);
            particle_stars.Play();
        });
    }
    /// <summary>
    /// Skin name, data asset and material are assigned before Initialize(true), so the graphic is
    /// rebuilt from the new data. The animation then loops on track 1, and the graphic takes no
    /// raycasts so it does not catch button clicks.
    /// </summary>
    private void InitializeUISpin(SkeletonGraphic skeletonGraphic, CoreStaticData.ObjSpineInfo spineInfo, string skinName, string animationName)
    {
        skeletonGraphic.initialSkinName = skinName;
        skeletonGraphic.skeletonDataAsset = spineInfo.spineData;
        skeletonGraphic.material = spineInfo.spineMat;
        skeletonGraphic.raycastTarget = false;
        skeletonGraphic.Initialize(true);
        skeletonGraphic.AnimationState.SetAnimation(1, animationName, true);

    }
    /// <summary>
    /// Coin uses a fixed text and ignores num; monster looks up MonsterName by id; every other
    /// type, including monsterSkin, falls to the skin lookup.
    /// </summary>
    private string GetRewardTypeName(eRewardType type,int num)
    {
        switch(type)
        {
            case eRewardType.coin:
                return Singleton<CoreStaticData>.GetInstance().GetText(1401);
            case eRewardType.monster:
                return Singleton<CoreStaticData>.GetInstance().GetText(Singleton<CoreStaticData>.GetInstance().monsterDic[num].MonsterName);
            default:

                return Singleton<CoreStaticData>.GetInstance().GetText(Singleton<CoreStaticData>.GetInstance().skinDic[num].SkinName);
        }
      
    }
    /// <summary>
    /// Called by both buttons. With rewards left it shows the next one in place without closing;
    /// otherwise it closes with the hide tween.
    /// </summary>
    private void CloseRewardView()
    {
        if (m_rewardList.Count == 0)
        {
            Hide();
        }
        else
        {
            ShowRewardList();
        }
    }
    /// <summary>
    /// Punches the scale by 0.15 for 0.15 s, then shrinks to half size in 0.03 s, and only after
    /// that asks the window manager to hide this window id.
    /// </summary>
    private void Hide()
    {
        winScale.DOPunchScale(Vector3.one * 0.15f, 0.15f, 1, 0.08f)
            .OnComplete(() =>
            {
                winScale.DOScale(Vector3.one * 0.5f, 0.03f).OnComplete(() =>
                {
                    UICenterMasterManager.Instance.HideWindow(ID);
                });
            });
    }
}
