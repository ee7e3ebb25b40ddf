/*
 * A pop-up window showing a seven-slot daily sign-in calendar. Awake finds widgets by child name,
 * sets localized texts, wires the close and sign buttons, and collects the SignInItem slots. Each
 * ShowWindow plays the enter animation and, from the player's sign count, refreshes the button
 * state, the total, the signed marks and the rewards, and stores the current entry in currSign.
 * Pressing sign sends a request unless the player has already signed. SignInSuccess then hides the
 * window, shows a reward popup built from currSign and updates the main menu mark.
 */
using UnityEngine;
using UIFrameWork;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using Spine.Unity;
using static Umeng.GA;
using IxrilorCustom;
using DG.Tweening;

public class UISignIn : UIBaseWindow, IWindowAnimation
{
    public Text txt_signTotalTitle;
    public Text txt_title;
    public Text txt_btnName;
    /// <summary>
    /// 签到
    /// </summary>
    public UISignIn _Sign;

    public Transform winScale;

    public Button btn_close;

    public Button btn_signIn;
    public Image img_btn_signIn;
    public Text txt_signTotal;
    public Image img_signTag;
    /// <summary>
    /// The entry that AwardFromDays picks for slot days % 7. SignInSuccess turns it into the reward
    /// popup and skips the popup while it is null.
    /// </summary>
    public SIGNIN currSign;
    Dictionary<int, CoreStaticData.ObjSpineInfo> monsterInfo;
    public Transform signItemPa;
    /// <summary>
    /// Slots in the child order of signItemPa. AwardFromDays and IsSignFromDays index this list in
    /// parallel with signList.
    /// </summary>
    public List<SignInItem> signInItem = new List<SignInItem>();


    protected override void SetWindowId()
    {
        ID = WindowID.WindowID_SignIn;
    }


    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        InitWindowCoreData();

        btn_close = GameUtility.FindDeepChild<Button>(this.gameObject, "B_Btn_Close");
        btn_signIn = GameUtility.FindDeepChild<Button>(this.gameObject, "N_Btn_SignIn");
        txt_signTotal = GameUtility.FindDeepChild<Text>(this.gameObject, "Text_SignDay");
        img_btn_signIn = GameUtility.FindDeepChild<Image>(this.gameObject, "N_Btn_SignIn");
        img_signTag = GameUtility.FindDeepChild<Image>(this.gameObject, "Img_SignTag");
        signItemPa = GameUtility.FindDeepChild<Transform>(this.gameObject, "Tran_signItemPa");
        txt_signTotalTitle = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_signTotalTitle");
        txt_title = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_title");
        txt_btnName = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_btnName");
        txt_signTotalTitle.text = Singleton<CoreStaticData>.GetInstance().GetText(2411);
        txt_title.text = Singleton<CoreStaticData>.GetInstance().GetText(2402);
        txt_btnName.text = Singleton<CoreStaticData>.GetInstance().GetText(2402);
        btn_close.onClick.AddListener(() =>
        {
            Hide();
        });
        btn_signIn.onClick.AddListener(() =>
        {
            SendSign();
        });
        // monsterInfo has to be set before any ShowWindow, because AwardFromDays reads it.
        // InitItem runs only here, so slots added under signItemPa later are not picked up.
        monsterInfo = Singleton<CoreStaticData>.GetInstance().MonsterSpineInfoDic;
        InitItem();

    }

    protected override void InitWindowCoreData()
    {
        base.InitWindowCoreData();
        windowData.windowType = UIWindowType.PopUp;
    }

    public override void ShowWindow(BaseWindowContextData contextData = null)
    {
        base.ShowWindow(contextData);

        // IsLock is false during the grow-in. It is set true only in the callback, after the scale
        // eases back from 1.15 to 1.0.
        IsLock = false;
        EnterAnimation(() =>
        {
            winScale.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.08f);
            IsLock = true;
        });

        if (CoreDataManager.instance != null)
            InitSign((int)CoreDataManager.instance.CurrentPlayer.signcount);
    }

    public void InitUI()
    {
        if (CoreDataManager.IsInstanced)
            SignBtnEffect(CoreDataManager.instance.IsSigned);
    }

    public void InitSign(int days)
    {
        // Refreshes the button, the total text, the signed marks and the rewards from the same day
        // count. AwardFromDays also sets currSign for SignInSuccess.
        InitUI();
        GetSignTotal(days);
        IsSignFromDays(days);
        AwardFromDays(days);
    }
    void InitItem()
    {
        signInItem.Clear();
        SignInItem item;
        // Children without a SignInItem are skipped, so a list index can differ from the child
        // index.
        for (int i = 0; i < signItemPa.childCount; i++)
        {
            item = signItemPa.GetChild(i).gameObject.GetComponent<SignInItem>();
            if (item != null)
                signInItem.Add(item);
        }
    }


    /// <summary>
    /// 签到
    /// </summary>
    public void SendSign()
    {
        if (CoreDataManager.IsInstanced)
        {
            // If the player has already signed, nothing is sent. Otherwise the request goes
            // through CoreDataManager; this method does not call SignInSuccess itself.
            if (CoreDataManager.instance.IsSigned)
                return;
            CoreDataManager.instance.SendPlayerSignIn();
        }
    }

    public void SignInSuccess()
    {
        SignBtnEffect(false);
        UICenterMasterManager.Instance.HideWindow(ID);
        if (currSign != null)
        {
            // The popup shows exactly one reward, built from currSign's type and amount. A coin
            // reward is also reported to the statistics manager with the sign-in bonus source.
            List<RewardInfo> rewardInfoList = new List<RewardInfo>();
            rewardInfoList.Add(new RewardInfo((eRewardType)currSign.AwardType, currSign.AwardParam, eGiveType.reward));
            if ((eRewardType)currSign.AwardType == eRewardType.coin)
            {
                Singleton<DataStatisticsManager>.GetInstance().CoinGetInfo(currSign.AwardParam, BonusSource.Sigin);
            }
            RewardContentData data = new RewardContentData(rewardInfoList);
            ShowWindowData windowData = new ShowWindowData();
            windowData.contextData = data;
            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_RewardPopup, windowData);
        }

        // Runs even when currSign is null, so the main menu mark is updated either way.
        UICenterMasterManager.Instance.GetGameWindowScript<UIMainMenu>(WindowID.WindowID_MainMenu).SetSignMark();
    }

    public void AwardFromDays(int days)
    {
        // Rounds days down to the start of its week: days 10 gives index 7 and slot 3. If that
        // start is at or past the slot count, the code falls back to the last seven signList
        // entries. With seven slots, days 10 therefore reads signList.Count - 7 + 3, and only days
        // 0 to 6 use index 0.
        int index = days - (days % 7);
        if (index >= signInItem.Count)
            index = Singleton<CoreStaticData>.GetInstance().signList.Count - 7;

        currSign = Singleton<CoreStaticData>.GetInstance().signList[index + (days % 7)];
        SIGNIN sign;
        for (int i = 0; i < signInItem.Count; i++)
        {
            // Slot i shows signList[index + i], so signList needs at least index plus the slot
            // count entries.
            sign = Singleton<CoreStaticData>.GetInstance().signList[index + i];
            signInItem[i].SetSignDay(i + 1);

            // The three reward types are handled by separate ifs. A type that matches none of them
            // leaves the slot's previous visuals in place.
            if ((eRewardType)sign.AwardType == eRewardType.coin)
            {
                signInItem[i].SetShowMonsterAct(false);
                signInItem[i].ShowMonster.SetActive(false);
                signInItem[i].rewardCount.gameObject.SetActive(true);
                signInItem[i].rewardIcon.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("maibaoshi");
                signInItem[i].rewardCount.text = sign.AwardParam.ToString();
            }
            if ((eRewardType)sign.AwardType == eRewardType.monster)
            {
                signInItem[i].SetShowMonsterAct(true);
                InitializeUISpin(ref signInItem[i].monsterSG, monsterInfo[sign.AwardParam], "p1");
                signInItem[i].rewardCount.gameObject.SetActive(false);
            }
            if((eRewardType)sign.AwardType == eRewardType.monsterSkin)
            {
                signInItem[i].SetShowMonsterAct(true);
                // A skin reward maps the skin id to its card id to get the Spine data. The skin's
                // resource string is used as the Spine skin name.
                int cardId = Singleton<CoreStaticData>.GetInstance().skinDic[sign.AwardParam].CardID;
                InitializeUISpin(ref signInItem[i].monsterSG, monsterInfo[cardId], Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().skinDic[sign.AwardParam].SkinResouce].resource);

                signInItem[i].rewardCount.gameObject.SetActive(false);
            }
            if (sign.BigAward == 1)
                SetObjActive(signInItem[i].img_BigAward.gameObject, true);
            else
                SetObjActive(signInItem[i].img_BigAward.gameObject, false);
        }
    }

    void InitializeUISpin(ref SkeletonGraphic skeletonGraphic, CoreStaticData.ObjSpineInfo spineInfo, string skinName = "p1")
    {
        // Sets the skin, data asset and material before Initialize(true) rebuilds the skeleton, so
        // the new asset takes effect. It then loops the daiji animation on track 1.
        skeletonGraphic.initialSkinName = skinName;
        skeletonGraphic.skeletonDataAsset = spineInfo.spineData;
        skeletonGraphic.material = spineInfo.spineMat;
        skeletonGraphic.Initialize(true);
        skeletonGraphic.AnimationState.SetAnimation(1, "daiji", true);
    }

    public void IsSignFromDays(int days)
    {
        // Marks nothing unless there are exactly seven slots. Slot i counts as signed when days %
        // 7 >= i + 1: days 3 marks the first three slots, while days 7 or 14 mark none.
        if (signInItem.Count == 7)
        {
            for (int i = 0; i < signInItem.Count; i++)
            {
                if ((days % 7) >= (i + 1))
                {
                    signInItem[i].signInBg.sprite = GetSignBg(true);
                    signInItem[i].signInTagIcon.gameObject.SetActive(true);
                }
                else
                {
                    signInItem[i].signInBg.sprite = GetSignBg(false);
                    signInItem[i].signInTagIcon.gameObject.SetActive(false);
                }
            }
        }
    }

    public void SignBtnEffect(bool isSign)
    {
        if (btn_signIn != null)
        {
            if (isSign)
            {
                btn_signIn.image.material = Singleton<CoreStaticData>.GetInstance().btnGrey;
                img_signTag.material = Singleton<CoreStaticData>.GetInstance().btnGrey;
                // With raycastTarget disabled, the button receives no clicks. The label's x offset
                // switches between 7.5 and -5 together with the tag's visibility.
                btn_signIn.image.raycastTarget = false;
                img_signTag.gameObject.SetActive(true);
                txt_btnName.rectTransform.anchoredPosition3D = new Vector3(7.5f, 7.5f);
            }
            else
            {
                btn_signIn.image.material = null;
                img_signTag.material = null;
                btn_signIn.image.raycastTarget = true;
                img_signTag.gameObject.SetActive(false);
                txt_btnName.rectTransform.anchoredPosition3D = new Vector3(-5, 7.5f);
            }
        }
    }

    public Sprite GetSignBg(bool isSign)
    {
        if (isSign)
            return Singleton<ResourcesManager>.GetInstance().GetSprite("SignBg");
        else
            return Singleton<ResourcesManager>.GetInstance().GetSprite("SignedBg");

    }


    public Sprite GetSkinIcon(int id)
    {
        // Returns null when the skin icon's resource string is null; otherwise it loads the sprite
        // by that string.
        if (Singleton<CoreStaticData>.GetInstance().resourceDic
            [Singleton<CoreStaticData>.GetInstance().skinDic[id].SkinIcon].resource != null)
            return Singleton<ResourcesManager>.GetInstance().GetSprite(
                Singleton<CoreStaticData>.GetInstance().resourceDic
                [Singleton<CoreStaticData>.GetInstance().skinDic[id].SkinIcon].resource
                );

        return null;
    }

    public void GetSignTotal(int days)
    {
        // The day count is placed directly before the text for id 2412, with no separator.
        txt_signTotal.text = days + Singleton<CoreStaticData>.GetInstance().GetText(2412);
    }

    public bool IsSignFromLastTime(int _switch)
    {
        // 0 maps to true and 1 to false. Any other value logs an error and returns false.
        if (_switch == 0 || _switch == 1)
        {
            return _switch == 0 ? true : false;
        }
        IxrilorCustom.Debug.Error("Don't Find SignIn switch");
        return false;
    }

    void SetObjActive(GameObject obj, bool value)
    {
        if (obj.activeSelf != value)
            obj.SetActive(value);
    }

    #region 动画
    public void EnterAnimation(Action onComplete)
    {
        // Each show restarts from zero scale and grows to 1.15 over 0.1 seconds. Clearing
        // onComplete in the closure limits the callback to one call per tween.
        winScale.transform.localScale = Vector3.zero;
        winScale.DOScale(Vector3.one * 1.15f, 0.1f).OnComplete(() =>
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

    void Hide()
    {
        // The same close sequence as the share window, but with a 0.15-second punch. The manager
        // hides this window only after the shrink to half size completes.
        winScale.DOPunchScale(Vector3.one * 0.15f, 0.15f, 1, 0.08f).OnComplete(() =>
        {
            winScale.DOScale(Vector3.one * 0.5f, 0.03f).OnComplete(() =>
            {
                UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_SignIn);
            });

        });

    }
    #endregion
}
