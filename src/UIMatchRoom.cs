/*
 * Shows the match-room window: a grid of scene items built from the static scene list, with team
 * mode locked until a kill count is reached, and then starts a match. ShowWindow sets the
 * team-unlock flag once killtotal reaches 100, fades the mask out, resets the scroll layout with
 * Init, and fills the grid with ShowRoomItem. A click on an item's button goes to
 * StartGameBySceneId, which may first open the single-mode guidance window, and then to EnterGame.
 * EnterGame shows loading, registers for the server's enter-game reply and sends the request.
 * GameInfoPushOver then closes this window, hides loading and loads the MainGame scene.
 */
using DG.Tweening;
using monster;
using ProtoBuf;
using UIFrameWork;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using IxrilorCustom;

public class UIMatchRoom : UIBaseWindow, IWindowAnimation
{
    private Text c_txt_title;
    private Text c_txt_btnBack;
    public Button btn_Back;
    public CanvasGroup mask;

    public RectTransform content;
    public ScrollRect scrollRect;

    public Transform tran_unlockView;
    public Text c_txt_unlockTile;
    public Text txt_unlockContent;

    protected override void SetWindowId()
    {
        ID = WindowID.WindowID_MatchRoom;
    }

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        btn_Back = GameUtility.FindDeepChild<Button>(gameObject, "B_Btn_Back");
        tran_unlockView = GameUtility.FindDeepChild<Transform>(this.gameObject, "tran_unlockView");
        c_txt_unlockTile = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_unlockTile");
        txt_unlockContent = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_unlockContent");
        // The back button does not hide at once; Hide runs through a coroutine after 0.1 seconds.
        btn_Back.onClick.AddListener(delegate ()
        {
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() => Hide(), 0.1f));
        });
        c_txt_title = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_title");
        c_txt_btnBack = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_btnBack");


        // The labels are filled once at Awake from the static text table, so they are not
        // refreshed on later shows.
        c_txt_title.text = Singleton<CoreStaticData>.GetInstance().GetText(1713);
        c_txt_btnBack.text = Singleton<CoreStaticData>.GetInstance().GetText(1802);
        
        c_txt_unlockTile.text = Singleton<CoreStaticData>.GetInstance().GetText(1719);
    }
    public override void ShowWindow(BaseWindowContextData contextData)
    {
        base.ShowWindow(contextData);
       
        // This only ever sets the flag to true and never clears it. With killtotal 99 the flag is
        // left as it was; with 100 or more it becomes true.
        if (100<=CoreDataManager.instance.CurrentPlayer.killtotal)
        {
            Singleton<PersonalSettingData>.GetInstance().IsTeamUnlock = true;
        }
		AppInit.instance.isEnterGameRegister = true;
        //调用动画方法
        ResetAnimation();
        // IsLock stays false during the fade and becomes true only when the EnterAnimation tween
        // completes.
        IsLock = false;
        EnterAnimation(() => IsLock = true);
        // Init puts the scroll back into its centred, clamped state, so ShowRoomItem only has to
        // switch to elastic when there are enough rooms.
        Init();
        //更新房间数据
        ShowRoomItem(Singleton<CoreStaticData>.GetInstance().sceneDic.Count);

        Singleton<DataStatisticsManager>.GetInstance().GuidancePlayerMisson(8);
    }

    public override void HideWindow(System.Action action = null)//参数为隐藏窗口完成后的回调函数
    {
        // The window is deactivated at once and QuitAnimation is not called. The callback runs
        // before Init resets the scroll state.
        gameObject.SetActive(false);
        if (action != null)
        {
            action();
        }
        Init();//滑动组件初始化
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void Init()
    {
        if (scrollRect != null)
        {
            scrollRect.movementType = ScrollRect.MovementType.Clamped;
        }
        if (content != null)
        {
            content.pivot = new Vector2(0.5f, 0.5f);
            content.anchoredPosition3D = Vector3.zero;
        }
    }

    /// <summary>
    /// 展示游戏房间
    /// </summary>
    /// <param name="roomCount">房间数量</param>
    public void ShowRoomItem(int roomCount)
    {
        if (content != null)
        {
            GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
            grid.spacing = SetRoomSpacingFromCount(roomCount);
            //房间数量大于4个时可滑动
            if (roomCount > 4 && scrollRect != null)
            {
                scrollRect.movementType = ScrollRect.MovementType.Elastic;
                content.pivot = new Vector2(0, 0.5f);
            }
            // Children past roomCount are hidden. If roomCount is larger than childCount, the
            // extra rooms have no item to show them.
            for (int i = 0; i < content.childCount; i++)
            {
                // The loop value is copied so that each button's listener captures its own index
                // and not the final loop value.
                int index = i;
                if (i < roomCount)
                {
                    if (!content.GetChild(index).gameObject.activeSelf)
                    {
                        content.GetChild(index).gameObject.SetActive(true);
                    }

                    //更新数据
                    Transform item = content.GetChild(index).transform;
                    Image roomSprite = item.GetComponent<Image>();
                    // Each item must have its button as child 0, and the button must have its name
                    // Text as child 0.
                    Button enterRoomBtn = item.GetChild(0).GetComponent<Button>();
                    Image btnSprite = enterRoomBtn.GetComponent<Image>();
                    //显示战场名
                    Text roomName = enterRoomBtn.transform.GetChild(0).GetComponent<Text>();
                    roomName.text = GetRoomNameFromId(index);
                    //显示进入战场图
                    roomSprite.sprite = GetRoomIconFromId(index);


                    if (btnSprite != null)
                    {
                        // The material is cleared first so that a grey material from an earlier
                        // show does not stay on an item that is now unlocked.
                        btnSprite.material = null;
                    }
                    //Item点击事件
                    if (GetRoomTypeByIndex(index) == eMatchType.match_type_team)
                    {
                        if (Singleton<PersonalSettingData>.GetInstance().IsTeamUnlock)
                        {
                            // tran_unlockView is one shared panel, so its visibility is decided
                            // only by the team-type items.
                            tran_unlockView.gameObject.SetActive(false);
                        }
                        else
                       {
                            tran_unlockView.gameObject.SetActive(true);
                            
                            if (btnSprite != null)
                            {
                                btnSprite.material = Singleton<CoreStaticData>.GetInstance().btnGrey;
                            }
                            // The progress text is the unlock prompt followed by, for example,
                            // "(37/100)" for a player with 37 kills.
                            txt_unlockContent.text = Singleton<CoreStaticData>.GetInstance().GetText(1720) + "(" + CoreDataManager.instance.CurrentPlayer.killtotal + "/" + 100 + ")";
                        }
                    }

                    // Old listeners are removed because ShowRoomItem runs on every ShowWindow;
                    // without this, handlers would stack and one click would start several
                    // entries.
                    enterRoomBtn.onClick.RemoveAllListeners();
                    enterRoomBtn.onClick.AddListener(delegate ()
                    {
                        // The lock is checked again at click time, so the flag's value at that
                        // moment decides.
                        if (GetRoomTypeByIndex(index) == eMatchType.match_type_team
                            && !Singleton<PersonalSettingData>.GetInstance().IsTeamUnlock)
                        {
                            return;
                        }
                        StartGameBySceneId(GetSceneIdFromId(index));
                    });
                }
                else
                {
                    if (content.GetChild(index).gameObject.activeSelf)
                    {
                        content.GetChild(index).gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    ///根据房间数量，设置房间Item间距 (根据siizeDelta大小，修改间距的视觉变化需要再计算)
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public Vector2 SetRoomSpacingFromCount(int count)
    {
        Vector2 spacing = new Vector2();
        // Counts of 2 or fewer, including 0, give 300. A count of exactly 3 gives 150. Any larger
        // count gives 60, which lets more items fit before scrolling.
        if (count <= 2)
        {
            spacing = new Vector2(300, 0);
        }
        else if (count == 3)
        {
            spacing = new Vector2(150, 0);
        }
        else
        {
            spacing = new Vector2(60, 0);
        }
        return spacing;
    }
    /// <summary>
    /// 按id获取房间ID
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetSceneIdFromId(int index)
    {
        // An index past the end of sceneList falls back to entry 0, so sceneList must not be
        // empty.
        if (index < Singleton<CoreStaticData>.GetInstance().sceneList.Count)
        {
            return Singleton<CoreStaticData>.GetInstance().sceneList[index].SceneID;
        }
        else
        {
            return Singleton<CoreStaticData>.GetInstance().sceneList[0].SceneID;
        }
    }
    /// <summary>
    /// 按id获取房间名
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string GetRoomNameFromId(int index)
    {
        if (index < Singleton<CoreStaticData>.GetInstance().sceneList.Count)
        {
            return Singleton<CoreStaticData>.GetInstance().GetText(Singleton<CoreStaticData>.GetInstance().sceneList[index].SceneName);
        }
        else
        {
            // A name is only returned for valid indices; otherwise the label is blank.
            return string.Empty;
        }
    }
    /// <summary>
    /// 按房间下标获取房间类型
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public eMatchType GetRoomTypeByIndex(int index)
    {
        if (index < Singleton<CoreStaticData>.GetInstance().sceneList.Count)
        {
            return (eMatchType)Singleton<CoreStaticData>.GetInstance().sceneList[index].match_type;
        }
        else
        {
            // This logs the bad index and then falls back to the first scene's type, like the
            // other lookups.
            IxrilorCustom.Debug.Error("can not find scene ,index is : " + index);
            return (eMatchType)Singleton<CoreStaticData>.GetInstance().sceneList[0].match_type;
        }
    }
    /// <summary>
    /// 按id获取房间对应图
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Sprite GetRoomIconFromId(int index)
    {
        if (index < Singleton<CoreStaticData>.GetInstance().sceneList.Count)
        {
            // SceneDesc is a key into resourceDic, and that entry's resource field is the sprite
            // name passed to ResourcesManager.
            return Singleton<ResourcesManager>.GetInstance().GetSprite(Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().sceneList[index].SceneDesc].resource);
        }
        else
        {
            // Out-of-range items get the "Mode1" sprite.
            return Singleton<ResourcesManager>.GetInstance().GetSprite("Mode1");
        }
    }
    /// <summary>
    /// 进入指定战场
    /// </summary>
    /// <param name="sceneConfigId"></param>
    public void StartGameBySceneId(int sceneConfigId)
    {
        // sceneDic is keyed by scene config ID, which is the value GetSceneIdFromId returns, not
        // the item index.
        if ((eMatchType)Singleton<CoreStaticData>.GetInstance().sceneDic[sceneConfigId].match_type == eMatchType.match_type_melee)//单人模式
        {
            Singleton<DataStatisticsManager>.GetInstance().GuidancePlayerMisson(9);
        }
        // When SingleModTeaching is set and the mode is melee, the teaching is shown and entry is
        // deferred. The guidance window's completion callback calls EnterGame with the same scene
        // ID.
        if (Singleton<GameGuidance>.GetInstance().SingleModTeaching
            && (eMatchType)Singleton<CoreStaticData>.GetInstance().sceneDic[sceneConfigId].match_type == eMatchType.match_type_melee)
        {
            Singleton<GameGuidance>.GetInstance().ShowSingleModTeaching();

            GuidanceEventData guidance = new GuidanceEventData(eGuidanceType.singleMod, () => {
                EnterGame(sceneConfigId);
            });
            ShowWindowData data = new ShowWindowData();
            data.contextData = guidance;

            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Guidance, data);
        }
        else
        {
            EnterGame(sceneConfigId);
        }
    }

    public void EnterGame(int sceneConfigId)
    {
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Loading, null);
        // The reply callback is registered before the request is sent, so the response cannot
        // arrive before anyone is listening.
        RegisterUIEvent();
        CoreDataManager.instance.SendEnterGame(sceneConfigId);
    }

    public void RegisterUIEvent()
    {
        MessageHandlerManager.Instance.AddMsgCallBack((int)ServerProtoID.SERVER_ENTER_GAME_AWS, GameInfoPushOver, true);
    }

    private void GameInfoPushOver(IExtensible msg)
    {
        // The window is closed before the scene load starts, and loading is hidden at the same
        // time.
        UICenterMasterManager.Instance.CloseWindow(ID);
        UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Loading, null);
        SceneManager.LoadSceneAsync("MainGame");
    }

    public void EnterAnimation(System.Action onComplete)
    {
        mask.alpha = 1;
        // The mask alpha is set to 1 and then tweened to 0 over 0.3 seconds. Clearing onComplete
        // after calling it lets the callback run at most once for this tween.
        mask.DOFade(0, 0.3f).SetEase(Ease.Flash).OnComplete(() =>
        {
            if (onComplete != null)
            {
                onComplete();
                onComplete = null;
            }
        });
    }
    public void QuitAnimation(System.Action onComplete)
    {
    }
    public void ResetAnimation()
    {
    }
    //直接隐藏窗口，返回主菜单界面
    public void Hide()
    {
        // The main menu is shown before this window is hidden.
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_MainMenu, null);
        UICenterMasterManager.Instance.HideWindow(ID, null);
    }
}
