/*
 * Main menu window that shows the player's name, diamonds, season honor, grade stars, the current
 * monster's Spine animation, and unread-mail and completed-task badges, and that opens other
 * windows from its buttons. InitWindowOnAwake looks up every widget by child name, wires the
 * button listeners once, and caches the star objects. Each ShowWindow then activates the object,
 * fades the mask in, and refreshes the displays from CoreDataManager. Most buttons go through
 * UICenterMasterManager, either opening a window on top or hiding this one and then showing the
 * target.
 */
using DG.Tweening;
using monster;
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UIFrameWork;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
[DisallowMultipleComponent]
public class UIMainMenu : UIBaseWindow, IWindowAnimation
{
    /// <summary>
    /// Menu labels resolved by name in InitWindowOnAwake. All but the share label get their text
    /// from CoreStaticData by numeric text id.
    /// </summary>
    private Text txt_matchRoom;
    private Text txt_share;
    private Text txt_mail;
    private Text txt_monster;
    private Text txt_sign;
    private Text txt_rank;
    /// <summary>
    /// The public widget references are all reassigned by name lookup in InitWindowOnAwake, so any
    /// value set in the inspector is replaced on awake.
    /// </summary>
    public Button btn_MatchRoom;
    public Button btn_Setting;
    public Button btn_AddDiamond;
    public Button btn_SignIn;
    public Button btn_Grade;
    public Image Image_SignMark;
    public Image Image_CanSignMark;
    public Button btn_Share;
    public Button btn_Mail;
    public Transform tran_mailReadMark;
    public Text txt_mailReadCount;
    public Button btn_Task;
    public Text txt_task;
    public Text txt_taskCompletedCount;
    public Image img_taskCompletedIcon;
    public Button btn_PlayerInfo;
    public Button btn_Monsters;
    public Button btn_Monsters_Spine;
    public Button btn_Rank;
    public Text Txt_playerName;
    public Text Txt_gloryValue;
    public Text Txt_diamonds;
    public SkeletonGraphic sg_monster;
    public CanvasGroup mask;
    public RectTransform canvas;
    public Transform tran_spine;
    public RectTransform img_level_1;
    public RectTransform img_level_2;
    public RectTransform img_level_3;
    public Transform starParent;
    public Transform starNumParent;
    public Text txt_starsNumView;
    /// <summary>
    /// Filled-star icons, one per slot: the first child of each StarsView child, in sibling order.
    /// ShowCompleteStar indexes it.
    /// </summary>
    public List<Transform> starList = new List<Transform>();
    /// <summary>
    /// The star slot objects themselves, parallel to starList by index. ShowStarCount indexes it to
    /// show how many slots a grade has.
    /// </summary>
    public List<Transform> starParentList = new List<Transform>();

    protected override void SetWindowId()
    {
        ID = WindowID.WindowID_MainMenu;
    }

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        // Core window data is set up before any widget lookups.
        InitWindowCoreData();
        Txt_playerName = GameUtility.FindDeepChild<Text>(gameObject, "PlayerName/Text_Name");
        Txt_gloryValue = GameUtility.FindDeepChild<Text>(gameObject, "Text_gloryValue");
        Txt_diamonds = GameUtility.FindDeepChild<Text>(gameObject, "Text_Diamond");
        txt_taskCompletedCount = GameUtility.FindDeepChild<Text>(gameObject, "txt_taskCompletedCount");
        img_taskCompletedIcon = GameUtility.FindDeepChild<Image>(gameObject, "img_taskCompletedIcon");
        btn_MatchRoom = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_MatchRoom");
        btn_Setting = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_Setting");
        btn_AddDiamond = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_AddDiamond");
        btn_SignIn = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_SignIn");
        btn_Share = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_Share");
        btn_Mail = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_Mail");
        btn_Task = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_Task");
        btn_PlayerInfo = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_PlayerInfo");
        btn_Monsters = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_Monsters");
        btn_Monsters_Spine = GameUtility.FindDeepChild<Button>(gameObject, "SkeletonGraphic(dh_guaiwu1)");
        btn_Rank = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_Rank");
        Image_SignMark = GameUtility.FindDeepChild<Image>(gameObject, "Image_SignMark");
        Image_CanSignMark = GameUtility.FindDeepChild<Image>(gameObject, "Image_CanSignMark");
        tran_mailReadMark = GameUtility.FindDeepChild<Transform>(gameObject, "tran_mailReadMark");
        txt_mailReadCount = GameUtility.FindDeepChild<Text>(gameObject, "txt_mailReadCount");
        img_level_1 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_level_1");
        img_level_2 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_level_2");
        img_level_3 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_level_3");
        tran_spine = GameUtility.FindDeepChild<Transform>(gameObject, "tran_spine");
        starParent = GameUtility.FindDeepChild<Transform>(gameObject, "StarsView");
        starNumParent = GameUtility.FindDeepChild<Transform>(gameObject, "StarsNumView");
        txt_starsNumView = GameUtility.FindDeepChild<Text>(gameObject, "txt_starsNumView");
        btn_Grade = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_Grade");
        // Listeners are only ever added here. Running this method a second time on the same
        // instance would register each handler again, so one click would fire it twice.
        btn_Grade.onClick.AddListener(delegate ()
        {
            UICenterMasterManager.Instance.ShowWindow(UIFrameWork.WindowID.WindowID_Grade);
        });
        txt_mail = GameUtility.FindDeepChild<Text>(gameObject, "txt_mail");
        txt_share = GameUtility.FindDeepChild<Text>(gameObject, "txt_share");
        txt_task = GameUtility.FindDeepChild<Text>(gameObject, "txt_task");
        txt_monster = GameUtility.FindDeepChild<Text>(gameObject, "txt_monster");
        txt_sign = GameUtility.FindDeepChild<Text>(gameObject, "txt_sign");
        txt_rank = GameUtility.FindDeepChild<Text>(gameObject, "txt_rank");
        txt_matchRoom = GameUtility.FindDeepChild<Text>(gameObject, "txt_matchRoom");
        // The label texts are set once on awake, not on each show.
        txt_mail.text = Singleton<CoreStaticData>.GetInstance().GetText(1702);
        txt_share.text = "有奖问卷!";
        txt_task.text = Singleton<CoreStaticData>.GetInstance().GetText(1709);
        txt_monster.text = Singleton<CoreStaticData>.GetInstance().GetText(1707);
        txt_sign.text = Singleton<CoreStaticData>.GetInstance().GetText(1710);
        txt_rank.text = Singleton<CoreStaticData>.GetInstance().GetText(1704);
        txt_matchRoom.text = Singleton<CoreStaticData>.GetInstance().GetText(1701);
        btn_MatchRoom.onClick.AddListener(delegate
        {
            ShowMatchRoom();
        });
        btn_Setting.onClick.AddListener(delegate
        {
            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Setting);
        });
        btn_SignIn.onClick.AddListener(delegate
        {
            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_SignIn);
        });
        btn_Share.onClick.AddListener(delegate
        {
            ShowRewardQue();
        });
        btn_Mail.onClick.AddListener(delegate
        {
            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Mail);
        });
        btn_Task.onClick.AddListener(delegate
        {
            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Task);
        });
        btn_PlayerInfo.onClick.AddListener(delegate
        {
            // The player info and monster views are not opened directly. The handler is passed to
            // DelayToInvoke.DelayToInvokeDo with 0.1 seconds and run as a coroutine on this
            // component.
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(ShowPlayerInfo, 0.1f));
        });
        btn_Monsters.onClick.AddListener(delegate
        {
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(ShowMonsters, 0.1f));
        });
        btn_Monsters_Spine.onClick.AddListener(delegate
        {
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(ShowMonsters, 0.1f));
        });
        btn_Rank.onClick.AddListener(delegate
        {
            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Rank);
        });
        // Must run after starParent has been looked up above, or no star objects are cached.
        InitStarObj();
    }

    /// <summary>
    /// 问卷奖励
    /// </summary>
    public void ShowRewardQue()
    {
        Application.OpenURL("https://survey.example/jq/questionnaire.aspx");
    }

    /// <summary>
    /// 显示选择匹配模式
    /// </summary>
    public void ShowMatchRoom()
    {
        // The menu is hidden before the match room is shown. AutoEnter depends on the match room
        // window being up when this returns.
        Singleton<DataStatisticsManager>.GetInstance().GuidancePlayerMisson(7);
        SoundManager.instance.PlaySound(2041);
        UICenterMasterManager.Instance.HideWindow(this.ID);
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_MatchRoom);
    }

    public void ShowMonsters()
    {
        UICenterMasterManager.Instance.HideWindow(ID);
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Monsters);
    }

    public void ShowPlayerInfo()
    {
        UICenterMasterManager.Instance.HideWindow(ID);
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_PlayerInfo);
    }

    public void ShowRank()
    {
        UICenterMasterManager.Instance.HideWindow(ID);
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Rank);
    }

    /// <summary>
    /// The order matters. IsLock is cleared before the fade starts and set back only in the fade's
    /// completion callback, so it stays false for the 0.3 s fade. The data refreshes run right away
    /// and do not wait for the fade.
    /// </summary>
    public override void ShowWindow(BaseWindowContextData contextData)
    {
        gameObject.SetActive(true);
        IsLock = false;
        EnterAnimation(delegate
        {
            IsLock = true;
        });
        InitData();
        InitMonster();
        SetMailsCount();
        SetTaskCount();
    }

    /// <summary>
    /// Counts the tasks whose flag is completed and forwards the count to the badge. If
    /// taskListInfo is null, nothing is updated and the badge keeps its last state.
    /// </summary>
    private void SetTaskCount()
    {
        if (CoreDataManager.instance.taskListInfo != null)
        {
            int count = 0;
            foreach (oTaskInfo info in CoreDataManager.instance.taskListInfo.tasklist)
            {
                if (info.taskflag == eTaskFlag.taskflag_completed)
                {
                    count++;
                }
            }
            UpdateTaskCompletedCount(count);
        }
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    /// <param name="action"></param>
    public override void HideWindow(Action action = null)
    {
        gameObject.SetActive(false);
        if (null != action)
        {
            action();
        }
    }

    /// <summary>
    /// 初始化界面显示核心数据
    /// </summary>
    protected override void InitWindowCoreData()
    {
        base.InitWindowCoreData();
        // These settings are applied to windowData, which the base window reads. The menu is a
        // normal window with no collider, and forceClearNavigation is on.
        windowData.forceClearNavigation = true;
        windowData.navigationMode = UIWindowNavigationMode.NormalNavigation;
        windowData.windowType = UIWindowType.Normal;
        windowData.colliderMode = UIWindowColliderMode.None;
    }

    public void SetMailsCount()
    {
        // Shows the mark and count only for a positive unread count; zero hides the mark.
        // GetUnreadMailCount is called twice.
        if (CoreDataManager.instance.GetUnreadMailCount() > 0)
        {
            tran_mailReadMark.gameObject.SetActive(true);
            this.txt_mailReadCount.text = CoreDataManager.instance.GetUnreadMailCount().ToString();
        }
        else
        {
            tran_mailReadMark.gameObject.SetActive(false);
        }
    }

    public void SetTaskCompletedCount(string CompletedCount)
    {
        if (txt_taskCompletedCount != null)
        {
            txt_taskCompletedCount.text = CompletedCount;
        }
    }
    public void SetTaskCompletedIcon(bool set)
    {
        if (img_taskCompletedIcon != null)
        {
            img_taskCompletedIcon.gameObject.SetActive(set);
        }
    }

    /// <summary>
    /// A positive count writes the number and shows the icon. Zero hides the icon but leaves the
    /// old number in the text. For example, going from 3 to 0 hides an icon whose text still reads
    /// "3".
    /// </summary>
    public void UpdateTaskCompletedCount(int count)
    {
        if (count > 0)
        {
            SetTaskCompletedCount(count.ToString());
            SetTaskCompletedIcon(true);
        }
        else
        {
            SetTaskCompletedIcon(false);
        }
    }

    /// <summary>
    /// Rebuilds the monster preview from the current skin and monster ids. The skin name comes from
    /// skinDic[CurrMonsterSkin].SkinResouce, looked up in resourceDic. The skeleton data and
    /// material come from MonsterSpineInfoDic[CurrMonsterId]. A missing key in any of these
    /// dictionaries throws KeyNotFoundException.
    /// </summary>
    public void InitMonster()
    {
        if (sg_monster != null && CoreDataManager.instance.MonsterInfo != null)
        {
            tran_spine.gameObject.SetActive(true);
            sg_monster.initialSkinName = Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().skinDic[CoreDataManager.instance.CurrMonsterSkin].SkinResouce].resource;
            sg_monster.skeletonDataAsset = Singleton<CoreStaticData>.GetInstance().MonsterSpineInfoDic[CoreDataManager.instance.CurrMonsterId].spineData;
            sg_monster.material = Singleton<CoreStaticData>.GetInstance().MonsterSpineInfoDic[CoreDataManager.instance.CurrMonsterId].spineMat;
            // Initialize(true) forces the SkeletonGraphic to rebuild from the newly assigned asset
            // and skin. The looping "run" animation is then set on track 1 of the fresh
            // AnimationState.
            sg_monster.Initialize(true);
            sg_monster.AnimationState.SetAnimation(1, "run", true);
        }
        else
        {
            tran_spine.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Asks the window manager to show the main menu with a ready-room context whose playerCount
    /// and roomID are both empty strings.
    /// </summary>
    public void LoadData()
    {
        ContextDataReadyRoom readyRoomContextData = new ContextDataReadyRoom();
        readyRoomContextData.playerCount = string.Empty;
        readyRoomContextData.roomID = string.Empty;
        ShowWindowData data = new ShowWindowData();
        data.contextData = readyRoomContextData;
        UICenterMasterManager.Instance.ShowWindow(UIFrameWork.WindowID.WindowID_MainMenu, data);
    }

    public void InitData()
    {
        if (CoreDataManager.instance != null)
        {
            if (Txt_playerName != null)
            {
                // Only Txt_playerName is null-checked here; CurrentPlayer itself is read without a
                // check.
                Txt_playerName.text = CoreDataManager.instance.CurrentPlayer.name;
            }
            this.OnCoinChange();
            OnSeasonHonorMaxChange();
            SetSignMark();
        }
        if (CoreDataManager.instance.CurrentPlayer != null)
        {
            // The grade is looked up from seasonhonormax cast to int. all_star is the number of
            // star slots for that grade. When it is 0, the grade shows a star number instead of
            // icons. For example, all_star 5 with 3 stars in rank shows 5 slots with 3 filled,
            // while all_star 0 with 12 stars in rank shows "X 12".
            GRADE grade = Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax);

            ShowStarCount(grade.all_star);
            if (grade.all_star > 0)
            {
                ShowCompleteStar(Singleton<RankDataManager>.GetInstance().GetStarsInRank((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax));
            }
            else
            {
                ShowCompleteStarNum(Singleton<RankDataManager>.GetInstance().GetStarsInRank((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax));
            }
            // The grade button sprite comes from resourceDic[grade.dan_icon].resource, and dan_num
            // drives the level pips.
            btn_Grade.image.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite(Singleton<CoreStaticData>.GetInstance().resourceDic[grade.dan_icon].resource);
            SetGradeLevel(grade.dan_num);
        }
        // A positive last_dan opens the season settlement window on top of the menu on every show
        // while it stays positive.
        if (CoreDataManager.instance.CurrentPlayer.last_dan > 0L)
        {
            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_SeasonSettlement);
        }
    }

    //更新钻石显示
    public void OnCoinChange()
    {
        if (Txt_diamonds != null)
        {
            Txt_diamonds.text = CoreDataManager.instance.CurrentPlayer.diamond.ToString();
        }
    }

    //更新荣誉显示
    public void OnSeasonHonorMaxChange()
    {
        if (Txt_gloryValue != null)
        {
            Txt_gloryValue.text = CoreDataManager.instance.CurrentPlayer.seasonhonormax.ToString();
        }
    }

    public void SetSignMark()
    {
        Image_SignMark.gameObject.SetActive(CoreDataManager.instance.IsSigned);
        Image_CanSignMark.gameObject.SetActive(!CoreDataManager.instance.IsSigned);
    }

    public void EnterAnimation(Action onComplete)
    {
        mask.alpha = 1f;
        // The mask starts fully opaque and fades to alpha 0 over 0.3 s with Ease.Flash. onComplete
        // is nulled after its first call, so the callback runs at most once per EnterAnimation
        // call.
        mask.DOFade(0f, 0.3f).SetEase(Ease.Flash).OnComplete(delegate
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

    public void BuyDiamond()
    {
    }

    /// <summary>
    /// Walks the direct children of StarsView in sibling order. Each child is a slot whose first
    /// child is the filled icon, so every slot must have at least one child or GetChild(0) throws.
    /// </summary>
    public void InitStarObj()
    {
        // Only starList is cleared before filling.
        starList.Clear();
        if (starParent != null)
        {
            if (starParent.childCount > 0)
            {
                for (int i = 0; i < starParent.childCount; i++)
                {
                    //为了关闭image方便
                    starParentList.Add(starParent.GetChild(i).GetComponent<Transform>());
                    starList.Add(starParent.GetChild(i).GetChild(0).GetComponent<Transform>());
                }
            }
        }
    }

    /// <summary>
    /// Shows the first Count slots and hides the rest. If Count is larger than the number of slots,
    /// all slots show. Zero or a negative Count hides every slot.
    /// </summary>
    public void ShowStarCount(int Count)
    {
        if (Count > 0)
        {
            for (int i = 0; i < starParentList.Count; i++)
            {
                if (Count > i)
                {
                    ObjSetActive(starParentList[i].gameObject, true);
                }
                else
                {
                    ObjSetActive(starParentList[i].gameObject, false);
                }
            }
        }
        else
        {
            for (int i = 0; i < starParentList.Count; i++)
            {
                ObjSetActive(starParentList[i].gameObject, false);
            }
        }
    }

    /// <summary>
    /// Switches to the icon view and hides the number view. Then it lights the first Count filled
    /// icons and hides the rest. For example, Count 2 with 5 icons activates indices 0 and 1 and
    /// deactivates 2 to 4.
    /// </summary>
    public void ShowCompleteStar(int Count)
    {
        starParent.gameObject.SetActive(true);
        starNumParent.gameObject.SetActive(false);
        if (Count > 0)
        {
            for (int i = 0; i < starList.Count; i++)
            {
                if (Count > i)
                {
                    ObjSetActive(starList[i].gameObject, true);
                }
                else
                {
                    ObjSetActive(starList[i].gameObject, false);
                }
            }
        }
        else
        {
            for (int i = 0; i < starList.Count; i++)
            {
                ObjSetActive(starList[i].gameObject, false);
            }
        }
    }

    /// <summary>
    /// Used when a grade has no star slots. It hides the icon row and shows the raw count with an
    /// "X " prefix.
    /// </summary>
    private void ShowCompleteStarNum(int count)
    {
        starParent.gameObject.SetActive(false);
        starNumParent.gameObject.SetActive(true);
        txt_starsNumView.text = "X " + count;
    }

    /// <summary>
    /// The pips fill cumulatively. Num 1, 2 or 3 shows that many of img_level_1 to img_level_3 in
    /// order, so 2 shows the first two. Any other value, including 0 or 4, hides all three.
    /// </summary>
    public void SetGradeLevel(int num)
    {
        if (num == 1)
        {
            ObjSetActive(img_level_1.gameObject, true);
            ObjSetActive(img_level_2.gameObject, false);
            ObjSetActive(img_level_3.gameObject, false);
        }
        else if (num == 2)
        {
            ObjSetActive(img_level_1.gameObject, true);
            ObjSetActive(img_level_2.gameObject, true);
            ObjSetActive(img_level_3.gameObject, false);
        }
        else if (num == 3)
        {
            ObjSetActive(img_level_1.gameObject, true);
            ObjSetActive(img_level_2.gameObject, true);
            ObjSetActive(img_level_3.gameObject, true);
        }
        else
        {
            ObjSetActive(img_level_1.gameObject, false);
            ObjSetActive(img_level_2.gameObject, false);
            ObjSetActive(img_level_3.gameObject, false);
        }
    }

    /// <summary>
    /// Calls SetActive only when the state actually changes, so repeated refreshes do not toggle
    /// objects that already match.
    /// </summary>
    void ObjSetActive(GameObject obj, bool value)
    {
        if (obj.activeSelf != value)
        {
            obj.SetActive(value);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Goes through ShowMatchRoom first, so the match room window is shown before its script is
    /// fetched. If the manager returns no UIMatchRoom, nothing more happens. Otherwise EnterGame is
    /// called with 1.
    /// </summary>
    public void AutoEnter()
    {
        ShowMatchRoom();
        UIMatchRoom matchRoom = UICenterMasterManager.Instance.GetGameWindowScript<UIMatchRoom>(WindowID.WindowID_MatchRoom);
        if(matchRoom != null)
        {
            matchRoom.EnterGame(1);
        }
    }
}
