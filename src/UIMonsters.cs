/*
 * Runs a monster-selection window: a scrolling row of monster cards that UIWarpContent fills
 * through onInitializeItem, plus a skin panel that previews one monster's skins on a Spine
 * SkeletonGraphic. ShowWrapItem picks the card order. It uses the static monster list, or, once
 * the player's card info exists, the current monster first, then owned cards, then the rest. Card
 * clicks and the confirm button either send select or change-skin requests, or check diamonds,
 * show a hint dialog and send buy requests, all through CoreDataManager. The *Aws methods take the
 * reply messages and repaint the cards or the skin panel. Ownership and in-use skins are read from
 * CoreDataManager.instance on every check. The window itself only keeps CurrMonsterId and
 * CurrReviewSkinId for the open skin panel, and SetSkin reads them.
 */
using UnityEngine;
using System.Collections.Generic;
using monster;
using UIFrameWork;
using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;
using IxrilorCustom;
using Debug = IxrilorCustom.Debug;

/// <summary>
/// Most widget fields are reassigned by child-name lookups in InitWindowOnAwake; content,
/// obj_skinView, mask, img_skinIcon, btn_skinInfo, skinContent and skinSG are not looked up there
/// and must already be set.
/// </summary>
public class UIMonsters : UIBaseWindow, IWindowAnimation {

    public Transform content;
    public GameObject obj_skinView;
    public CanvasGroup mask;
    public Button btn_Back;
    public Text txt_diamond;
    public Text c_txt01;
    public Text c_txt02;
    public Text c_txt03;
    public Text c_txt04;
    public Text c_txt05;
    //当前选择的玩家
    public int CurrMonsterIndex = 0;
    //当前选择的皮肤Id
    public int CurrReviewSkinId = 0;

    /// <summary>
    /// Monster whose skin panel is open, set by the card info buttons before ShowSkinItem; SetSkin
    /// reads it when the confirm button is pressed.
    /// </summary>
    public int CurrMonsterId = 0;
    public UIWarpContent warpContent;
    public ContentSizeFitter sizeFitter;
    public RectTransform warpContentRectTran;
    /// <summary>
    /// Scratch slot reused by each pass of the GetMonsterItems loop.
    /// </summary>
    MonsterItem m_monsterItem;

    public Text txt_skinName;
    //描述
    public Text txt_skinDesc;
    //品质
    public Text txt_skinQuality;
    //头像
    public Image img_skinIcon;
    //皮肤详情按钮
    public Button btn_skinInfo;
    //确认按钮
    public Button btn_true;

    public Text txt_skin_tips;

    /// <summary>
    /// Parent of the SkinItem rows; GetSkinItems reuses its existing children and adds more from
    /// the MonsterSkinItem prefab when short.
    /// </summary>
    public Transform skinContent;

    /// <summary>
    /// Spine view of the skin panel; ShowSkinView initializes it, and ChangeSkin, SkinLeft and
    /// SkinRight change its skin and track-1 animation.
    /// </summary>
    public SkeletonGraphic skinSG;

    public Button btn_SkinBack;

    /// <summary>
    /// Target of the open and close scale tweens of the skin panel.
    /// </summary>
    public Transform tran_scale;

    public Image img_btn_true;

    /// <summary>
    /// Shows the text GetDesByIndex picks for the idle animation currently played in the skin
    /// panel.
    /// </summary>
    public Text text_MonsterGrowUp;
    public Button btn_Left_Skin;
    public Button btn_Right_Skin;
    /// <summary>
    /// The member names are passed through ToString as Spine animation names. The values 0 to 2 are
    /// the bounds that SkinLeft and SkinRight step between, and the index that GetDesByIndex maps
    /// to a text.
    /// </summary>
    enum eIdleName
    {
        daiji = 0,
        daiji2 = 1,
        daiji3 = 2,
    }
    /// <summary>
    /// Idle animation shown in the skin panel; ChangeSkin and HideSkinView reset it to daiji, so
    /// each preview starts from the first one.
    /// </summary>
    eIdleName m_currSkinShowAnim = eIdleName.daiji;

    //购买按钮文字
    public Text text_SkinView_BuyBtn;
    //价格图标
    public Image image_SkinView_Price;

    GameObject m_skinObj;
    /// <summary>
    /// ShowWrapItem replaces this with CoreStaticData's MonsterSpineInfoDic. Lookups by monster id
    /// here have no ContainsKey guard, so every listed monster needs an entry.
    /// </summary>
    Dictionary<int, CoreStaticData.ObjSpineInfo> monsterSpineData = new Dictionary<int, CoreStaticData.ObjSpineInfo>();
    /// <summary>
    /// Card data indexed by the dataIndex given to onInitializeItem; it holds either
    /// CoreStaticData's monsterList itself or _newDataList.
    /// </summary>
    List<MONSTER> monsterStaticData = new List<MONSTER>();
    /// <summary>
    /// Every MonsterItem the warp content has initialized, without duplicates; searched by
    /// monsterId for reply updates and despawned in HideView.
    /// </summary>
    List<MonsterItem> monsterItems = new List<MonsterItem>();
    /// <summary>
    /// Buffer that OrderMonsterList clears, refills and returns, so a later reorder changes
    /// monsterStaticData in place.
    /// </summary>
    List<MONSTER> _newDataList = new List<MONSTER>();
    /// <summary>
    /// Rows from GetSkinItems; it can hold more rows than the open monster has skins, and
    /// ShowSkinItem hides the extras with SkinId 0.
    /// </summary>
    List<SkinItem> m_SkinItemList = new List<SkinItem>();
    protected override void SetWindowId()
    {
        ID = WindowID.WindowID_Monsters;
    }

    /// <summary>
    /// Looks up widgets by child name, then wires the buttons. Each listener list is cleared before
    /// its one handler is added, so running this again still leaves a single handler per button.
    /// </summary>
    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        btn_Back = GameUtility.FindDeepChild<Button>(gameObject, "B_Btn_Back");
        btn_true = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_True");
        // The confirm button's Image is taken from btn_true, so the btn_true lookup must come
        // first.
        img_btn_true = btn_true.GetComponent<Image>();
        btn_Left_Skin = GameUtility.FindDeepChild<Button>(gameObject, "Btn_Left_Skin");
        btn_Right_Skin = GameUtility.FindDeepChild<Button>(gameObject, "Btn_Right_Skin");
        btn_SkinBack = GameUtility.FindDeepChild<Button>(gameObject, "Btn_SkinViewClose");

        txt_skinName = GameUtility.FindDeepChild<Text>(gameObject, "SkinName");
        txt_skinQuality = GameUtility.FindDeepChild<Text>(gameObject, "Text_Rarity");
        txt_skinDesc = GameUtility.FindDeepChild<Text>(gameObject, "Text_Content");
        txt_diamond = GameUtility.FindDeepChild<Text>(gameObject, "txt_diamond");
        text_SkinView_BuyBtn = GameUtility.FindDeepChild<Text>(gameObject, "Text_Skin_BuyBtn");
        txt_skin_tips = GameUtility.FindDeepChild<Text>(gameObject, "txt_skin_tips");
        image_SkinView_Price = GameUtility.FindDeepChild<Image>(gameObject, "Image_Skin_Price");
        text_MonsterGrowUp = GameUtility.FindDeepChild<Text>(gameObject, "Txt_MonsterGrowUp");
        tran_scale = GameUtility.FindDeepChild<Transform>(gameObject, "Tran_SkinView");
        // The warp content, its size fitter and its RectTransform all come from the same
        // "warpContent_monster" object; ShowWrapItem later sizes that RectTransform.
        warpContent = GameUtility.FindDeepChild<UIWarpContent>(gameObject, "warpContent_monster");
        sizeFitter = GameUtility.FindDeepChild<ContentSizeFitter>(gameObject, "warpContent_monster");
        warpContentRectTran = GameUtility.FindDeepChild<RectTransform>(gameObject, "warpContent_monster");

        c_txt01 = GameUtility.FindDeepChild<Text>(gameObject, "c_txt01");
        c_txt02 = GameUtility.FindDeepChild<Text>(gameObject, "c_txt02");
        c_txt03 = GameUtility.FindDeepChild<Text>(gameObject, "c_txt03");
        c_txt04 = GameUtility.FindDeepChild<Text>(gameObject, "c_txt04");
        c_txt05 = GameUtility.FindDeepChild<Text>(gameObject, "c_txt05");
        // Runs after the five c_txt lookups, because SetConstText skips any label that is still
        // null.
        InitConstTxt();
        //添加返回按钮监听事件
        btn_Back.onClick.RemoveAllListeners();
        btn_Back.onClick.AddListener(() =>
        {
            // Hide is not called inside the click itself; it is passed with 0.1f to
            // DelayToInvoke.DelayToInvokeDo and run as a coroutine on this window.
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                Hide();
            }, 0.1f));
        });
        //添加设置皮肤监听事件
        btn_true.onClick.RemoveAllListeners();
        btn_true.onClick.AddListener(() =>
        {
            SetSkin();
        });
        //切换皮肤按钮
        btn_Left_Skin.onClick.RemoveAllListeners();
        btn_Left_Skin.onClick.AddListener(() =>
       {
           SkinLeft();
       });

        btn_Right_Skin.onClick.RemoveAllListeners();
        btn_Right_Skin.onClick.AddListener(() =>
        {
            SkinRight();
        });

        btn_SkinBack.onClick.RemoveAllListeners();
        btn_SkinBack.onClick.AddListener(()=> 
        {
            HideSkinView();
        });
    }

    //添加固定文字
    void InitConstTxt()
    {
        SetConstText(c_txt01, 1801);
        SetConstText(c_txt02, 1802);
        SetConstText(c_txt03, 1807);
        SetConstText(c_txt04, 1811);
        SetConstText(c_txt05, 1812);
    }

    /// <summary>
    /// A null label is skipped; otherwise the label gets the CoreStaticData text for the given id.
    /// </summary>
    void SetConstText(Text txt , int id)
    {
        if(txt != null)
        {
            txt.text = Singleton<CoreStaticData>.GetInstance().GetText(id);
        }
    }

    /// <summary>
    /// The card list is rebuilt on every show, and the skin panel starts closed. Init then
    /// refreshes the diamond label.
    /// </summary>
    public override void ShowWindow(BaseWindowContextData contextData = null)
    {
        base.ShowWindow(contextData);
        // IsLock is false while the mask fades in, and EnterAnimation's completion callback sets
        // it to true.
        IsLock = false;
        EnterAnimation(() =>
        {
            IsLock = true;
        });
        ShowWrapItem();
        obj_skinView.SetActive(false);
        Init();
    }

    public void Init()
    {
        OnMonsterCoinChange();
    }

    /// <summary>
    /// Writes the player's diamond count into txt_diamond when both exist; it is also called from
    /// Init on each show.
    /// </summary>
    public void OnMonsterCoinChange()
    {
        if (CoreDataManager.instance.CurrentPlayer != null && txt_diamond != null)
        {
            txt_diamond.text = CoreDataManager.instance.CurrentPlayer.diamond.ToString();
        }
    }

    /// <summary>
    /// Despawns the cards and hides this window through HideView, then asks the UI manager to show
    /// the main menu window.
    /// </summary>
    public void Hide()
    {
        HideView();
        UIFrameWork.UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_MainMenu);
    }

    public void HideView()
    {
        for (int i = 0; i < monsterItems.Count; i++)
        {
            // Every collected card goes back through ResourcesManager as a UI object. monsterItems
            // is cleared only at the next ShowWrapItem.
            Singleton<ResourcesManager>.GetInstance().DespawnObj(eResourcesType.UI, monsterItems[i].transform);
        }

        UIFrameWork.UICenterMasterManager.Instance.HideWindow(ID);
    }

    /// <summary>
    /// Picks the card data source and starts the warp content. Init is given the data count, and
    /// onInitializeItem fills each card by its data index.
    /// </summary>
    void ShowWrapItem()
    {
        monsterItems.Clear();
        monsterSpineData = Singleton<CoreStaticData>.GetInstance().MonsterSpineInfoDic;
        // The unordered static list is used when CoreDataManager has no instance, no current
        // player, no MonsterInfo, or an empty CardInfo list. In every other case OrderMonsterList
        // supplies the order.
        if ((!CoreDataManager.IsInstanced || CoreDataManager.instance.CurrentPlayer == null
            || CoreDataManager.instance.MonsterInfo == null || CoreDataManager.instance.MonsterInfo.CardInfo.Count == 0))
        {
            monsterStaticData = Singleton<CoreStaticData>.GetInstance().monsterList;
        }
        else//排序
        {
            monsterStaticData = OrderMonsterList();
        }
        // The prefab path and the callback are set before Init, so the items Init creates are
        // filled by onInitializeItem.
        warpContent.goItemPrefabPath = "MonsterItem";
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(monsterStaticData.Count);
        warpContentRectTran.anchoredPosition3D = Vector3.zero;
        // Width follows the card count: six monsters give 6 * 475 - 1920 = 930 wide by 1080 high,
        // and the list is reset to its start position just above.
        warpContentRectTran.sizeDelta = new Vector2(monsterStaticData.Count * 475 - 1920, 1080);
    }

    /// <summary>
    /// Fills one recycled card for dataIndex. Listeners are cleared before they are added, because
    /// the same MonsterItem can arrive here again for another index, as the Contains check shows.
    /// </summary>
    void onInitializeItem(GameObject go, int dataIndex)
    {
        int _index = dataIndex;
        MonsterItem _item = go.GetComponent<MonsterItem>();
        SkeletonGraphic m_spine;
        if (_item == null)
        {
            Debug.Error("can not get MonsterItem!!!");
            return;
        }
        if (!monsterItems.Contains(_item))
        {
            monsterItems.Add(_item);
        }
        if (_item == null)
        {
            return;
        }
        // A data index past the end hides the card and sets monsterId to 0, so lookups by monster
        // id no longer match it.
        if (_index < monsterStaticData.Count)
        {
            MONSTER _monsterData = monsterStaticData[_index];
            _item.gameObject.SetActive(true);
            _item.monsterId = _monsterData.MonsterID;
            _item.txt_Name.text = Singleton<CoreStaticData>.GetInstance().GetText(_monsterData.MonsterName);
            SetConstText(_item.c_txt_mastery,1806);
            // Chain: monsterDic[MonsterID].MonsterAttrID selects a specialityDic entry, and its
            // SpecialityDesc or SpecialityName text id goes through GetText. A missing key in
            // either dictionary throws.
            _item.SetMastery(Singleton<CoreStaticData>.GetInstance().GetText(Singleton<CoreStaticData>.GetInstance().specialityDic[Singleton<CoreStaticData>.GetInstance().monsterDic[_monsterData.MonsterID].MonsterAttrID].SpecialityDesc));
            _item.SetMasteryName(Singleton<CoreStaticData>.GetInstance().GetText(Singleton<CoreStaticData>.GetInstance().specialityDic[Singleton<CoreStaticData>.GetInstance().monsterDic[_monsterData.MonsterID].MonsterAttrID].SpecialityName));
            _item.txt_Level.text = string.Empty;
            m_spine = _item.skeletonGraphic;
            oCardInfo monsInfo;
            // An owned card shows the server skin, normal colour and ready text 1803. An unowned
            // card shows the table default skin in grey, with a price when Price > 0 and unlock
            // text 1816 otherwise.
            if (IsOwnMonster(_monsterData.MonsterID, out monsInfo))
            {
                InitializeUISpin(m_spine, monsterSpineData[_monsterData.MonsterID], GetSkinNameById(monsInfo.SkinID), "daiji");
                _item.ResetColor(monsterSpineData[_monsterData.MonsterID].spineMat);
                _item.SetReady(Singleton<CoreStaticData>.GetInstance().GetText(1803));
            }
            else
            {
                // The timeScale argument of 0 freezes the idle animation on unowned cards.
                InitializeUISpin(m_spine, monsterSpineData[_monsterData.MonsterID], GetSkinNameById(_monsterData.DefaultSkin), "daiji", 0);
                _item.SetGrey();
                if (_monsterData.Price > 0)
                {
                    _item.SetPrice(_monsterData.Price.ToString(), "maibaoshi");
                }
                else
                {
                    _item.SetUnlock(Singleton<CoreStaticData>.GetInstance().GetText(1816));
                }
            }
            //点确定按钮选择精灵
            _item.btn_Fight.onClick.RemoveAllListeners();
            // The closure captures this card's _monsterData, so each click selects the monster the
            // card was last filled with.
            _item.btn_Fight.onClick.AddListener(() =>
            {
                SetCurrMonster(_monsterData.MonsterID);
            });
            //打开皮肤界面
            _item.btn_MonsInfo.onClick.RemoveAllListeners();
            _item.btn_MonsInfo_Small.onClick.RemoveAllListeners();
            // The large and small info buttons do the same thing: they record the index and id,
            // then open the skin panel for that monster.
            _item.btn_MonsInfo.onClick.AddListener(() => 
            {
                CurrMonsterIndex = _index;
                CurrMonsterId = _monsterData.MonsterID;
                ShowSkinItem(_monsterData.MonsterID, monsterSpineData[_monsterData.MonsterID]);
            });
            _item.btn_MonsInfo_Small.onClick.AddListener(() =>
            {
                CurrMonsterIndex = _index;
                CurrMonsterId = _monsterData.MonsterID;
                ShowSkinItem(_monsterData.MonsterID, monsterSpineData[_monsterData.MonsterID]);
            });
    
            // The current monster gets in-use text 1804 and the "yixuanzebg" button sprite; other
            // cards get the "anniu1" sprite and keep the state set above.
            if (IsCurrMonster(_monsterData.MonsterID))
            {
                ChangeObjScale(_item.Obj_Info.transform, 1f);
                _item.SetUsing(Singleton<CoreStaticData>.GetInstance().GetText(1804));
                _item.SetFightBtnSprite(Singleton<ResourcesManager>.GetInstance().GetSprite("yixuanzebg"));
            }
            else
            {
                ChangeObjScale(_item.Obj_Info.transform, 1f);
                _item.SetFightBtnSprite(Singleton<ResourcesManager>.GetInstance().GetSprite("anniu1"));
            }
        }
        else
        {
            _item.gameObject.SetActive(false);
            _item.monsterId = 0;
        }
    }

    /// <summary>
    /// Example: current monster 3, owned cards [5, 3], static list [1, 3, 5, 7]. The result is [3,
    /// 5, 1, 7]: current first, then owned in CardInfo order, then the remaining static entries.
    /// </summary>
    List<MONSTER> OrderMonsterList()
    {
        _newDataList.Clear();
        // Requires CoreDataManager.instance.CurrMonsterId to be a key of monsterDic; the indexer
        // throws otherwise.
        _newDataList.Add(Singleton<CoreStaticData>.GetInstance().monsterDic[CoreDataManager.instance.CurrMonsterId]);
        for (int i = 0; i < CoreDataManager.instance.MonsterInfo.CardInfo.Count; i++)
        {
            if (Singleton<CoreStaticData>.GetInstance().monsterDic.ContainsKey(CoreDataManager.instance.MonsterInfo.CardInfo[i].CardID))
            {
                MONSTER monsterTemp = Singleton<CoreStaticData>.GetInstance().monsterDic[CoreDataManager.instance.MonsterInfo.CardInfo[i].CardID];
                // Skips the current monster and any repeated CardID, so each monster appears once.
                if (isContains(_newDataList, monsterTemp.MonsterID))
                {
                    continue;
                }
                _newDataList.Add(monsterTemp);
            }
            else
            {
                // An owned card id with no static entry is logged and left out of the list.
                Debug.Error("can not find monster,id is " + CoreDataManager.instance.MonsterInfo.CardInfo[i].CardID);
            }
        }
        for (int i = 0; i < Singleton<CoreStaticData>.GetInstance().monsterList.Count; i++)
        {
            if (!isContains(_newDataList, Singleton<CoreStaticData>.GetInstance().monsterList[i].MonsterID))
            {
                _newDataList.Add(Singleton<CoreStaticData>.GetInstance().monsterList[i]);
            }
        }
        return _newDataList;
    }



    /// <summary>
    /// Linear scan by MonsterID; OrderMonsterList calls it for every candidate, so its cost grows
    /// with the square of the list size.
    /// </summary>
    bool isContains(List<MONSTER> lst, int id)
    {
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i].MonsterID == id)
            {
                return true;
            }
        }
        return false;
    }

    //是否已经是自己的精灵
    bool IsOwnMonster(int id, out oCardInfo monster)
    {
        // The out value stays null unless a card matches. The first card with that CardID is
        // returned, and a null MonsterInfo counts as not owned.
        monster = null;
        if (CoreDataManager.instance.MonsterInfo != null)
        {
            foreach (var item in CoreDataManager.instance.MonsterInfo.CardInfo)
            {
                if (item.CardID == id)
                {
                    monster = item;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns every MonsterItem under content, topped up with new prefab copies up to maxCount.
    /// For example, maxCount 5 with 3 existing children adds 2. With more children than maxCount,
    /// nothing is added and all children are returned.
    /// </summary>
    public List<MonsterItem> GetMonsterItems(int maxCount)
    {
        List<MonsterItem> temp = new List<MonsterItem>();
        if (content != null)
        {
            for (int i = 0; i < content.childCount; i++)
            {
                m_monsterItem = content.GetChild(i).gameObject.GetComponent<MonsterItem>();
                if (m_monsterItem != null)
                {
                    temp.Add(m_monsterItem);
                }
            }
        }
        int offset = maxCount - temp.Count;
        for (int i = 0; i < offset; i++)
        {
            GameObject tempItem = Instantiate(Resources.Load<GameObject>("Prefab/UI/Items/MonsterItem"));
            tempItem.transform.SetParent(content, false);
            temp.Add(tempItem.GetComponent<MonsterItem>());
        }
        return temp;
    }

    /// <summary>
    /// Rebuilds a SkeletonGraphic for a monster. The data asset and material are swapped, the
    /// graphic is initialized with initial skin "p1", and then the looping animation and the
    /// requested skin are applied.
    /// </summary>
    void InitializeUISpin(SkeletonGraphic skeletonGraphic, CoreStaticData.ObjSpineInfo spineInfo, string skinName, string animationName, float timeScale = 1)
    {
        skeletonGraphic.skeletonDataAsset = spineInfo.spineData;
        skeletonGraphic.material = spineInfo.spineMat;
        skeletonGraphic.initialSkinName = "p1";
        // Initialize(true) rebuilds the skeleton from the new data asset, so it must come after
        // the asset and material are assigned and before AnimationState or Skeleton are used.
        skeletonGraphic.Initialize(true);
        skeletonGraphic.raycastTarget = false;
        skeletonGraphic.timeScale = timeScale;
        //播放动画
        skeletonGraphic.AnimationState.SetAnimation(1, animationName, true);
        skeletonGraphic.Skeleton.SetSkin(skinName);
    }

    /// <summary>
    /// 购买精灵的回调
    /// </summary>
    /// <param name="info"></param>
    public void GetMonsterAws(oSERVER_MSG_BUY_MONSTER_AWS info)
    {
        // Handles a monster-buy reply. Only the first card with the bought CardID is recoloured
        // and given ready text 1803; the card is not selected.
        for (int i = 0; i < monsterItems.Count; i++)
        {
            if (monsterItems[i].monsterId == info.card_info.CardID)
            {
                monsterItems[i].ResetColor(monsterSpineData[monsterItems[i].monsterId].spineMat);
                monsterItems[i].SetReady(Singleton<CoreStaticData>.GetInstance().GetText(1803));
                return;
            }
        }
    }

    //选择选中数据
    void SetCurrMonster(int monsterId)
    {
        // Nothing happens when the clicked monster is already current. An owned monster is sent as
        // a selection request, and SetCurrMonsterAws repaints the cards when the reply arrives.
        if (IsCurrMonster(monsterId))
        {
            return;
        }

        oCardInfo monster;
        if (IsOwnMonster(monsterId, out monster))
        {
            //发送网络协议 选中monsterId
            CoreDataManager.instance.SendChangeMonster(monsterId); //普通精灵选择
        }
        else
        {
            // Unowned monsters with Price 0 or less cannot be bought here; their cards show the
            // unlock text instead.
            if (Singleton<CoreStaticData>.GetInstance().monsterDic[monsterId].Price <= 0)
            {
                return;
            }
            if (CoreDataManager.instance.CurrentPlayer.diamond >= Singleton<CoreStaticData>.GetInstance().monsterDic[monsterId].Price)
            {
                // With enough diamonds, a confirm hint opens and SendBuyMonster runs only from its
                // callback. Otherwise, hint 1815 opens without any action.
                UICenterMasterManager.Instance.ShowHintWindow(Singleton<CoreStaticData>.GetInstance().GetText(1813), Singleton<CoreStaticData>.GetInstance().GetText(1504), () =>
                {
                    CoreDataManager.instance.SendBuyMonster(monsterId);
                }, Singleton<CoreStaticData>.GetInstance().GetText(1802), null);
            }
            else
            {
                UICenterMasterManager.Instance.ShowHintWindow(Singleton<CoreStaticData>.GetInstance().GetText(1815), Singleton<CoreStaticData>.GetInstance().GetText(1504));
            }
        }
    }

    public void SetCurrMonsterAws(oSERVER_MSG_SELECT_MONSTER_AWS info)
    {
        SetUsingMonster(info.MonsterID);
    }

    /// <summary>
    /// Returns null when no initialized card holds that id, including cards hidden past the data
    /// end, whose id is 0.
    /// </summary>
    public MonsterItem GetMonsterItemById(int id)
    {
        for (int i = 0; i < monsterItems.Count; i++)
        {
            if (monsterItems[i].monsterId == id)
            {
                return monsterItems[i];
            }
        }
        return null;
    }

    /// <summary>
    /// False when there is no current player, even if the id equals CurrMonsterId.
    /// </summary>
    bool IsCurrMonster(int id)
    {
        if (CoreDataManager.instance.CurrentPlayer != null && id == CoreDataManager.instance.CurrMonsterId)
        {
            return true;
        }
        return false;
    }

    //点击确认监听
    void SetUsingMonster(int id)
    {
        // Repaints every initialized card after a selection. The chosen card gets the in-use state
        // and plays its skin's standby animation once; every other card falls back to the ready,
        // price or unlock state.
        MonsterItem temp;
        for (int i = 0; i < monsterItems.Count; i++)
        {
            temp = monsterItems[i];
            if (temp.monsterId == id)
            {
                
                ChangeObjScale(temp.Obj_Info.transform, 1f);
                // The selected card gets the in-use state with text 1804, as the active marker in
                // onInitializeItem.
                temp.SetUsing(Singleton<CoreStaticData>.GetInstance().GetText(1804));
                temp.SetFightBtnSprite(Singleton<ResourcesManager>.GetInstance().GetSprite("yixuanzebg"));
                // The standby animation name comes from
                // skinDic[CoreDataManager.instance.CurrMonsterSkin].Standby, then
                // resourceDic[...].resource. It plays once, and AddEmptyAnimation then clears
                // track 99, so the looping idle on track 1 shows again.
                temp.skeletonGraphic.AnimationState.SetAnimation(99, Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().skinDic[CoreDataManager.instance.CurrMonsterSkin].Standby].resource, false);
                temp.skeletonGraphic.AnimationState.AddEmptyAnimation(99, 0, 0);//约定99 为展示动画
            }
            else
            {
                // The same non-current states as onInitializeItem are repeated here. A card whose
                // id is missing from monsterDic is logged and left as it was.
                ChangeObjScale(temp.Obj_Info.transform, 1f);
                oCardInfo monsInfo;
                if (IsOwnMonster(temp.monsterId, out monsInfo))
                {
                    temp.SetReady(Singleton<CoreStaticData>.GetInstance().GetText(1803));
                    temp.SetFightBtnSprite(Singleton<ResourcesManager>.GetInstance().GetSprite("anniu1"));
                }
                else
                {
                    if (Singleton<CoreStaticData>.GetInstance().monsterDic.ContainsKey(temp.monsterId))
                    {
                        if (Singleton<CoreStaticData>.GetInstance().monsterDic[temp.monsterId].Price > 0)
                        {
                            temp.SetPrice(Singleton<CoreStaticData>.GetInstance().monsterDic[temp.monsterId].Price.ToString(), "maibaoshi");
                        }
                        else
                        {
                            temp.SetUnlock(Singleton<CoreStaticData>.GetInstance().GetText(1816));
                        }

                    }
                    else
                    {
                        Debug.Error("can not find monster id is : " + temp.monsterId);
                    }
                }
            }
        }
    }

    //精灵皮肤界面
    public void ShowSkinView(int _MonsID, CoreStaticData.ObjSpineInfo spineInfo)
    {
        // The panel pops to 1.15 over 0.1s, then settles to 1 over 0.05s. The preview starts on
        // the skin the monster currently uses, which InitSkinView also records through ChangeSkin.
        ViewOpenEffect(tran_scale, 0.1f, 0.05f, 1.15f, 1f);
        obj_skinView.SetActive(true);
        InitializeUISpin(skinSG, spineInfo, GetSkinNameById(CurrMonsterUseSkin(_MonsID)), eIdleName.daiji.ToString());
        InitSkinView(_MonsID, CurrMonsterUseSkin(_MonsID));
    }

    /// <summary>
    /// Resets the idle index, then plays the close tween; the panel is deactivated only in the
    /// tween's final callback.
    /// </summary>
    public void HideSkinView()
    {
        m_currSkinShowAnim = eIdleName.daiji;
        ViewCloseEffect(tran_scale, 0.1f, 0, () => 
        {
            obj_skinView.SetActive(false);
        });
    }

    /// <summary>
    /// Chains two DOTween scale tweens, expanding first and then settling to endScale, and calls
    /// onComplete once after the second finishes.
    /// </summary>
    public void ViewOpenEffect(Transform tran,float expandTime,float shrinkTime,float expandScale,float endScale,System.Action onComplete = null)
    {
        tran.DOScale(expandScale, expandTime).OnComplete(() => 
        {
            tran.DOScale(endScale, shrinkTime).OnComplete(() =>
            {
                if (onComplete != null)
                {
                    onComplete();
                    onComplete = null;
                }
            });
        });
    }

    /// <summary>
    /// Punches the scale by 0.2 over 0.15s, then shrinks to 0.5 in 0.03s before onComplete. The
    /// next ViewOpenEffect scales back up to 1 from wherever this left off.
    /// </summary>
    void ViewCloseEffect(Transform tran,float time,float scale,System.Action onComplete = null)
    {
        tran.DOPunchScale(Vector3.one * 0.2f, 0.15f, 1, 0.08f).OnComplete(() =>
        {
            tran.DOScale(Vector3.one * 0.5f, 0.03f).OnComplete(() =>
            {
                if (onComplete != null)
                {
                    onComplete();
                    onComplete = null;
                }
            });
        });
    }

    //初始化显示面板
    public void InitSkinView(int monsterId, int _skinID)
    {
        // Name, description and quality come from skinDic[_skinID], so the skin id must be a key
        // there before the ownership checks below run.
        txt_skinName.text = Singleton<CoreStaticData>.GetInstance().GetText(Singleton<CoreStaticData>.GetInstance().skinDic[_skinID].SkinName);
        txt_skinDesc.text = Singleton<CoreStaticData>.GetInstance().GetText(Singleton<CoreStaticData>.GetInstance().skinDic[_skinID].SkinDesc);
        txt_skinQuality.text = SkinQuality(Singleton<CoreStaticData>.GetInstance().skinDic[_skinID].SkinQuality);
        oCardInfo monsInfo;
        // Owned monster: an owned skin shows in-use text 1821 or ready text 1820, and an unowned
        // skin shows its price, or unlock text 1816 when the price is 0 or less. Unowned monster:
        // the confirm button is hidden, with tip 1818 on the default skin and tip 1819 on any
        // other.
        if (IsOwnMonster(monsterId, out monsInfo))
        {
            if (IsOwnSkin(_skinID))
            {
                if (CurrMonsterUseSkin(monsterId) == _skinID)
                {
                    SetSkinUsing(Singleton<CoreStaticData>.GetInstance().GetText(1821));
                }
                else
                {
                    //未使用
                    SetSkinReady(Singleton<CoreStaticData>.GetInstance().GetText(1820));
                }
            }
            else
            {
                if (Singleton<CoreStaticData>.GetInstance().skinDic.ContainsKey(_skinID))
                {
                    if (Singleton<CoreStaticData>.GetInstance().skinDic[_skinID].SkinPrice > 0)
                    {
                        SetSkinPrice(Singleton<CoreStaticData>.GetInstance().skinDic[_skinID].SkinPrice.ToString(), "maibaoshi");
                    }
                    else
                    {
                        //解锁
                        SetSkinUnlock(Singleton<CoreStaticData>.GetInstance().GetText(1816));
                    }
                }
                else
                {
                    Debug.Error("can not find skin ,id is " + _skinID);
                }
                
            }
        }
        else
        {
            // For an unowned monster, CurrMonsterUseSkin falls back to the table DefaultSkin, so
            // this matches only the default skin.
            if (CurrMonsterUseSkin(monsterId) == _skinID)
            {
                SetDefaultSkin(Singleton<CoreStaticData>.GetInstance().GetText(1818));
            }
            else
            {
                SetGetMonsterFirst(Singleton<CoreStaticData>.GetInstance().GetText(1819));
            }
        }
        // Runs last, so CurrReviewSkinId and the preview skin match the button state just set.
        ChangeSkin(_skinID);
    }

    /// <summary>
    /// Opens the panel, then fills one row per entry of monsterDic[_MonsID].SkinID. Row i shows
    /// SkinID[i], and surplus pooled rows are hidden.
    /// </summary>
    public void ShowSkinItem(int _MonsID, CoreStaticData.ObjSpineInfo spineInfo)
    {
        ShowSkinView(_MonsID, spineInfo);
        m_SkinItemList = GetSkinItems(Singleton<CoreStaticData>.GetInstance().monsterDic[_MonsID].SkinID.Length);
        oCardInfo monsterInfo;
        bool isOwnMonster = IsOwnMonster(_MonsID, out monsterInfo);
        for (int i = 0; i < m_SkinItemList.Count; i++)
        {
            int _index = i;
            if (_index < Singleton<CoreStaticData>.GetInstance().monsterDic[_MonsID].SkinID.Length)
            {
                int _skinID = Singleton<CoreStaticData>.GetInstance().monsterDic[_MonsID].SkinID[_index];
                m_SkinItemList[_index].gameObject.SetActive(true);
                m_SkinItemList[_index].SkinId = _skinID;
                m_SkinItemList[_index].icon.sprite = GetSkinIcon(_skinID);
                m_SkinItemList[_index].btn.onClick.RemoveAllListeners();
                // A row click re-renders the panel only when that skin is not already previewed,
                // then moves the current-row mark to this row.
                m_SkinItemList[_index].btn.onClick.AddListener(() =>
                {
                    if (CurrReviewSkinId != _skinID)
                    {
                        InitSkinView(_MonsID, _skinID);
                        MarkCurr(m_SkinItemList[_index]);
                    }
                });
                // For an owned monster, rows are marked owned or not owned by IsOwnSkin. For an
                // unowned monster every row is marked not owned. In both cases the in-use skin's
                // row is also marked in use and current.
                if (isOwnMonster)
                {
                    if (IsOwnSkin(_skinID))
                    {
                        m_SkinItemList[_index].MarkOwn();
                    }
                    else
                    {
                        m_SkinItemList[_index].MarkHave_not();
                    }

                    if (CurrMonsterUseSkin(_MonsID) == _skinID)
                    {
                        m_SkinItemList[_index].MarkUsing();
                        //当前界面展示的皮肤标识
                        MarkCurr(m_SkinItemList[_index]);
                    }
                }
                else
                {
                    m_SkinItemList[_index].MarkHave_not();
                    if (CurrMonsterUseSkin(_MonsID) == _skinID)
                    {
                        m_SkinItemList[_index].MarkUsing();
                        //当前界面展示的皮肤标识
                        MarkCurr(m_SkinItemList[_index]);
                    }
                }
            }
            else
            {
                m_SkinItemList[_index].gameObject.SetActive(false);
                m_SkinItemList[_index].SkinId = 0;
            }
        }
    }
    //确定按钮监听事件
    void SetSkin()
    {
        // Confirm does nothing when the previewed skin is already in use. It also does nothing for
        // an unowned monster, whose panel hides this button.
        if (CurrMonsterUseSkin(CurrMonsterId) == CurrReviewSkinId)
        {
            return;
        }
        oCardInfo monster;
        if (IsOwnMonster(CurrMonsterId, out monster))
        {
            if (IsOwnSkin(CurrReviewSkinId))
            {
                CoreDataManager.instance.SendChangeSkin(CurrMonsterId, CurrReviewSkinId);
            }
            else
            {
                // Skins priced 0 or less are not bought through this path; only a positive price
                // leads to the diamond check.
                if (Singleton<CoreStaticData>.GetInstance().skinDic[CurrReviewSkinId].SkinPrice <= 0)
                {
                    return;
                }
                if (CoreDataManager.instance.CurrentPlayer.diamond >= Singleton<CoreStaticData>.GetInstance().skinDic[CurrReviewSkinId].SkinPrice)
                {
                    // The callback reads CurrReviewSkinId when it runs, not when the hint opens,
                    // so it buys whatever skin is previewed at confirm time.
                    UICenterMasterManager.Instance.ShowHintWindow(Singleton<CoreStaticData>.GetInstance().GetText(1814), Singleton<CoreStaticData>.GetInstance().GetText(1504), () =>
                    {
                        CoreDataManager.instance.SendBuySkin(CurrReviewSkinId);
                    }, Singleton<CoreStaticData>.GetInstance().GetText(1802), null);
                }
                else
                {
                    UICenterMasterManager.Instance.ShowHintWindow(Singleton<CoreStaticData>.GetInstance().GetText(1815), Singleton<CoreStaticData>.GetInstance().GetText(1504));
                }
            }
        }
    }

    /// <summary>
    /// Handles a skin-change reply. The card with that CardID is rebuilt on the new skin, the panel
    /// button switches to in-use text 1821, and the skin row marks are refreshed when the new skin
    /// has a row.
    /// </summary>
    public void SetSkinAws(oSERVER_MSG_CHANGE_SKIN_AWS info)
    {
        for (int i = 0; i < monsterItems.Count; i++)
        {
            if (monsterItems[i].monsterId == info.CardInfo.CardID)
            {
                monsterItems[i].skeletonGraphic.Skeleton.SetSkin(GetSkinNameById(info.CardInfo.SkinID));
                // InitializeUISpin also applies the skin after it reinitializes the skeleton, so
                // the skin set just above is then applied again.
                InitializeUISpin(monsterItems[i].skeletonGraphic, monsterSpineData[monsterItems[i].monsterId], GetSkinNameById(info.CardInfo.SkinID),eIdleName.daiji.ToString());
                SetSkinUsing(Singleton<CoreStaticData>.GetInstance().GetText(1821));
                if(GetSkinItemById(info.CardInfo.SkinID) != null)
                {
                    SetUsingSkinItem(GetSkinItemById(info.CardInfo.SkinID));
                }
                return;
            }
        }
    }

    /// <summary>
    /// Handles a skin-buy reply. The bought skin's row is marked owned and the button shows ready
    /// text 1820, so equipping it takes another confirm.
    /// </summary>
    public void BuyMonsterSkinAws(oSERVER_MSG_BUY_SKIN_AWS info)
    {
        for (int i = 0; i < m_SkinItemList.Count; i++)
        {
            if (m_SkinItemList[i].SkinId == info.skin_info.SkinID)
            {
                m_SkinItemList[i].MarkOwn();
                SetSkinReady(Singleton<CoreStaticData>.GetInstance().GetText(1820));
                return;
            }
        }
    }

    //购买皮肤皮肤
    public void SetSkinPrice(string text, string iconName)
    {
        // Buy state. The label moves to x -20 to make room for the price icon, which is shown at
        // its sprite's native size. The other states put the label back at x 0 and hide the icon.
        img_btn_true.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("anniu1");
        SetObjActive(btn_true.gameObject, true);
        SetObjActive(txt_skin_tips.gameObject, false);
        text_SkinView_BuyBtn.transform.localPosition = new Vector3(-20, 10, 0);
        text_SkinView_BuyBtn.text = text;
        SetObjActive(image_SkinView_Price.gameObject, true);
        image_SkinView_Price.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("" + iconName + "");
        image_SkinView_Price.SetNativeSize();
    }
    //解锁皮肤
    public void SetSkinUnlock(string text)
    {
        img_btn_true.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("anniu1");
        SetObjActive(btn_true.gameObject, true);
        SetObjActive(txt_skin_tips.gameObject, false);
        text_SkinView_BuyBtn.transform.localPosition = new Vector3(0, 10, 0);
        text_SkinView_BuyBtn.text = text;
        SetObjActive(image_SkinView_Price.gameObject, false);
        image_SkinView_Price.SetNativeSize();
    }
    //当前皮肤
    public void SetSkinUsing(string text)
    {
        img_btn_true.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("yixuanzebg");
        SetObjActive(btn_true.gameObject, true);
        SetObjActive(txt_skin_tips.gameObject, false);
        text_SkinView_BuyBtn.text = text;
        text_SkinView_BuyBtn.transform.localPosition = new Vector3(0, 10, 0);
        SetObjActive(image_SkinView_Price.gameObject, false);
    }
    //未使用 但是拥有
    public void SetSkinReady(string text)
    {
        img_btn_true.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("anniu1");
        SetObjActive(btn_true.gameObject, true);
        SetObjActive(txt_skin_tips.gameObject, false);
        text_SkinView_BuyBtn.text = text;
        text_SkinView_BuyBtn.transform.localPosition = new Vector3(0, 10, 0);
        SetObjActive(image_SkinView_Price.gameObject, false);
    }
    //默认皮肤,不能购买
    public void SetDefaultSkin(string text)
    {
        // The confirm button is hidden and a tip is shown instead, so SetSkin cannot be reached
        // for this skin.
        SetObjActive(btn_true.gameObject, false);
        SetObjActive(txt_skin_tips.gameObject, true);
        txt_skin_tips.text = text;
    }

    public void SetGetMonsterFirst(string text)
    {
        SetObjActive(btn_true.gameObject, false);
        SetObjActive(txt_skin_tips.gameObject, true);
        txt_skin_tips.text = text;
    }

    /// <summary>
    /// Returns the server skin for an owned monster, then the table default, then 0. Before
    /// MonsterInfo has arrived no monster counts as owned.
    /// </summary>
    int CurrMonsterUseSkin(int monsterId)
    {
        if (CoreDataManager.instance.MonsterInfo != null)
        {
            foreach (var item in CoreDataManager.instance.MonsterInfo.CardInfo)
            {
                if (monsterId == item.CardID)
                {
                    return item.SkinID;
                }
            }
        }
        if(Singleton<CoreStaticData>.GetInstance().monsterDic.ContainsKey(monsterId))
        {
            return Singleton<CoreStaticData>.GetInstance().monsterDic[monsterId].DefaultSkin;
        }
        return 0;
    }

    /// <summary>
    /// Clears the current mark on every row, then sets it on one row, so only one row is marked.
    /// </summary>
    void MarkCurr(SkinItem item)
    {
        for (int i = 0; i < m_SkinItemList.Count; i++)
        {
            m_SkinItemList[i].MarkCurr(false);
        }
        item.MarkCurr(true);
    }

    /// <summary>
    /// Rebuilds the owned or not-owned mark of every row from IsOwnSkin, then marks the row whose
    /// SkinId matches the given item as in use.
    /// </summary>
    void SetUsingSkinItem(SkinItem item)
    {
        for (int i = 0; i < m_SkinItemList.Count; i++)
        {
            if (IsOwnSkin(m_SkinItemList[i].SkinId))
            {
                m_SkinItemList[i].MarkOwn();
            }
            else
            {
                m_SkinItemList[i].MarkHave_not();
            }
            if (m_SkinItemList[i].SkinId == item.SkinId)
            {
                m_SkinItemList[i].MarkUsing();
            }
        }
    }

    /// <summary>
    /// 是否拥有皮肤
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    bool IsOwnSkin(int id)
    {
        // Checks the player's whole skin list by SkinID alone, without looking at which monster
        // the skin belongs to; MonsterSkinInfo must not be null.
        List<oSkinInfo> infoList = CoreDataManager.instance.MonsterSkinInfo.SkinInfo;
        for (int i = 0; i < infoList.Count; i++)
        {
            if (infoList[i].SkinID == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Works the same way as GetMonsterItems for skin rows: existing SkinItem children are reused,
    /// and prefab copies are added up to maxCount.
    /// </summary>
    List<SkinItem> GetSkinItems(int maxCount)
    {
        List<SkinItem> temp = new List<SkinItem>();
        if (skinContent != null)
        {
            SkinItem _skinItem;
            for (int i = 0; i < skinContent.childCount; i++)
            {
                _skinItem = skinContent.GetChild(i).gameObject.GetComponent<SkinItem>();
                if (_skinItem != null)
                {
                    temp.Add(_skinItem);
                }
            }
        }
        int offset = maxCount - temp.Count;
        for (int i = 0; i < offset; i++)
        {
            m_skinObj = Instantiate(Resources.Load<GameObject>("Prefab/UI/Items/MonsterSkinItem"));
            m_skinObj.transform.SetParent(skinContent, false);
            temp.Add(m_skinObj.GetComponent<SkinItem>());
        }
        return temp;
    }

    #region spine

    /// <summary>
    /// Steps back one idle animation, stopping at daiji; for example, daiji2 becomes daiji and text
    /// 1808 is shown, while daiji stays as it is.
    /// </summary>
    void SkinLeft()
    {
        if (m_currSkinShowAnim > eIdleName.daiji)
        {
            m_currSkinShowAnim--;
            ShowSpineAnim(m_currSkinShowAnim.ToString(), (int)m_currSkinShowAnim);
        }
    }

    /// <summary>
    /// Steps forward one idle animation, stopping at daiji3, the last member.
    /// </summary>
    void SkinRight()
    {
        if (m_currSkinShowAnim < eIdleName.daiji3)
        {
            m_currSkinShowAnim++;
            ShowSpineAnim(m_currSkinShowAnim.ToString(), (int)m_currSkinShowAnim);
        }
    }

    /// <summary>
    /// Sets the description for the index, and replaces the looping track-1 animation on the skin
    /// panel's skeleton.
    /// </summary>
    void ShowSpineAnim(string animname, int index)
    {
        text_MonsterGrowUp.text = GetDesByIndex(index);
        skinSG.AnimationState.SetAnimation(1, animname, true);
    }


    /// <summary>
    /// Maps indexes 0, 1 and 2 to texts 1808, 1809 and 1810; any other index falls back to 1808.
    /// </summary>
    string GetDesByIndex(int index)
    {
        switch (index)
        {
            case 0:
                return Singleton<CoreStaticData>.GetInstance().GetText(1808);
            case 1:
                return Singleton<CoreStaticData>.GetInstance().GetText(1809);
            case 2:
                return Singleton<CoreStaticData>.GetInstance().GetText(1810);
            default:
                return Singleton<CoreStaticData>.GetInstance().GetText(1808);
        }
    }
    #endregion
    

    /// <summary>
    /// Returns the first row showing that skin, or null when the open monster has no row for it.
    /// </summary>
    SkinItem GetSkinItemById(int id)
    {
        for (int i = 0; i < m_SkinItemList.Count; i++)
        {
            if (m_SkinItemList[i].SkinId == id)
            {
                return m_SkinItemList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Records the previewed skin, applies it to the panel skeleton, and restarts the idle cycle at
    /// daiji with its description.
    /// </summary>
    public void ChangeSkin(int _skinID)
    {
        m_currSkinShowAnim = eIdleName.daiji;
        CurrReviewSkinId = _skinID;
        skinSG.Skeleton.SetSkin(GetSkinNameById(_skinID));
        ShowSpineAnim(m_currSkinShowAnim.ToString(), (int)m_currSkinShowAnim);
    }

    /// <summary>
    /// 获得皮肤icon
    /// </summary>
    /// <param name="_skinID"></param>
    /// <returns></returns>
    public Sprite GetSkinIcon(int _skinID)
    {
        // The icon sprite name comes from skinDic[_skinID].SkinIcon, then
        // resourceDic[...].resource; both lookups require existing keys.
        return Singleton<ResourcesManager>.GetInstance().GetSprite(Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().skinDic[_skinID].SkinIcon].resource);
    }

    string GetSkinNameById(int skinId)
    {
        // Spine skin name for a skin id, taken from skinDic[skinId].SkinResouce, then
        // resourceDic[...].resource; both lookups require existing keys.
        return Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().skinDic[skinId].SkinResouce].resource;
    }

    /// <summary>
    /// Wraps quality texts 301 to 304 in rich-text colour tags for qualities 1 to 4; any other
    /// value returns an empty string.
    /// </summary>
    public string SkinQuality(int _qua)
    {
        string _quality = string.Empty;
        switch (_qua)
        {
            case 1:
                _quality = "<color=#FFFFFFFF>" + Singleton<CoreStaticData>.GetInstance().GetText(301) + "</color>";
                break;
            case 2:
                _quality = "<color=#4FD8F4FF>" + Singleton<CoreStaticData>.GetInstance().GetText(302) + "</color>";
                break;
            case 3:
                _quality = "<color=#BB5BCAFF>" + Singleton<CoreStaticData>.GetInstance().GetText(303) + "</color>";
                break;
            case 4:
                _quality = "<color=#FFE300FF>" + Singleton<CoreStaticData>.GetInstance().GetText(304) + "</color>";
                break;
            default:
                break;
        }
        return _quality;
    }

    public void ChangeObjScale(Transform tran, float scale)
    {

    }

    /// <summary>
    /// Calls SetActive only when the active state actually differs from the requested one.
    /// </summary>
    void SetObjActive(GameObject obj, bool value)
    {
        if (obj.activeSelf != value)
        {
            obj.SetActive(value);
        }
    }

    #region UIWindowAnimation


    /// <summary>
    /// Sets the mask fully opaque, fades it to 0 over 0.3s with Ease.Flash, then calls onComplete
    /// once.
    /// </summary>
    public void EnterAnimation(System.Action onComplete)
    {
        mask.alpha = 1;
        mask.DOFade(0,0.3f).SetEase(Ease.Flash).OnComplete(()=>
        {
            if(onComplete != null)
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
    #endregion
}
