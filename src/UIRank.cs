/*
 * Shows a leaderboard window with season and history tabs, each listing ranked players plus the
 * current player's own rank, grade and stars. InitWindowOnAwake finds child widgets by name and
 * wires the back and tab buttons; ShowWindow scales the window in and opens the season tab.
 * ShowRank returns old rows to the pool, restyles the tabs, gives the tab's list from
 * HttpDataManager to the virtual list warpContent, and fills the own-rank row. warpContent calls
 * InitRankitem per visible row, reading m_rankInfo, so that list must match the count given to
 * warpContent.Init.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UIFrameWork;
using UnityEngine;
using UnityEngine.UI;

public class UIRank : UIBaseWindow, IWindowAnimation
{
    /// <summary>
    /// InitWindowOnAwake does not look this up, so it must already be set; EnterAnimation,
    /// ShowWindow, Hide and ShrinkThenHide all scale it.
    /// </summary>
    public Transform winScale;


    public Button btn_Back;
    /// <summary>
    /// Virtual list: ShowRankItems gives it the prefab path, the fill callback and the row count.
    /// </summary>
    public UIWarpContent warpContent;


    public Button btn_seasonRank;//赛季排行
    public Button btn_historyRank;//历史排行
    /// <summary>
    /// Same objects as the tab buttons; SetBtn resizes them to mark the selected tab.
    /// </summary>
    public RectTransform rect_seasonRank;
    public RectTransform rect_historyRank;

    public RectTransform contentRectTran;//warpContent的内容框

    public Text txt_myRank;//自己的排名
    public Text txt_myName;//自己的名字
    public Text txt_myID;//ID
    public Text txt_myScore;//段位
    public Image img_medal;//排名是几用哪个奖牌
    public Image img_myFaceIcon;//自己的头像
    public ScrollRect scrollView;//滚动视图

    public Image img_gradeIcon;//段位icon

    /// <summary>
    /// SetGradeLevel toggles these three bars for the player's own grade.
    /// </summary>
    public RectTransform img_level_1;
    public RectTransform img_level_2;
    public RectTransform img_level_3;


    /// <summary>
    /// InitWindowOnAwake does not look this up; SetBoneAct skips it when null, and its length caps
    /// how many bones can show.
    /// </summary>
    public Transform[] bonesParent; //碎骨头当前显示

    public Transform myBonesParent;   //碎骨头父级
    public Transform myStarsNumParent;   //星星数量父级
    public Text txt_myRankStars;
    /// <summary>
    /// Rows InitRankitem has filled, each kept once; DestroyItem despawns them.
    /// </summary>
    private List<UIRankItem> m_itemList = new List<UIRankItem>();

    /// <summary>
    /// Rows of the current tab; after ShowRankItems it refers either to the manager's own list or
    /// to a new empty one.
    /// </summary>
    private List<RankItem> m_rankInfo=new List<RankItem>();

    /// <summary>
    /// Holds the row InitRankitem read last.
    /// </summary>
    private RankItem info;
    protected override void SetWindowId()
    {
        ID = WindowID.WindowID_Rank;
    }

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        InitWindowCoreData();
        txt_myRank = GameUtility.FindDeepChild<Text>(gameObject, "txt_myRank");
        txt_myName = GameUtility.FindDeepChild<Text>(gameObject, "txt_myName");
        txt_myID = GameUtility.FindDeepChild<Text>(gameObject, "txt_myID");
        txt_myScore = GameUtility.FindDeepChild<Text>(gameObject, "txt_myScore");
        myBonesParent = GameUtility.FindDeepChild<Transform>(gameObject, "myBonesParent");
        myStarsNumParent = GameUtility.FindDeepChild<Transform>(gameObject, "myStarsNumParent");
        txt_myRankStars = GameUtility.FindDeepChild<Text>(gameObject, "txt_myRankStars");
        img_medal = GameUtility.FindDeepChild<Image>(gameObject, "img_medal");
        img_myFaceIcon = GameUtility.FindDeepChild<Image>(gameObject, "img_myFaceIcon");
        img_gradeIcon = GameUtility.FindDeepChild<Image>(gameObject, "img_gradeIcon");

        btn_Back = GameUtility.FindDeepChild<Button>(gameObject, "B_Btn_Back");
        btn_seasonRank = GameUtility.FindDeepChild<Button>(gameObject, "btn_seasonRank");
        btn_historyRank = GameUtility.FindDeepChild<Button>(gameObject, "btn_historyRank");
        rect_seasonRank = GameUtility.FindDeepChild<RectTransform>(gameObject, "btn_seasonRank");
        rect_historyRank = GameUtility.FindDeepChild<RectTransform>(gameObject, "btn_historyRank");

        contentRectTran = GameUtility.FindDeepChild<RectTransform>(gameObject, "contentRectTran");

        img_level_1 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_level_1");
        img_level_2 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_level_2");
        img_level_3 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_level_3");


        // Scroll content starts at the top.
        contentRectTran.anchoredPosition3D = Vector3.zero;

        warpContent = GameUtility.FindDeepChild<UIWarpContent>(gameObject, "rank_WarpContent");
        scrollView = GameUtility.FindDeepChild<ScrollRect>(gameObject, "ScrollRect");
        // Clearing runtime listeners first keeps one handler per button if this runs again.
        btn_Back.onClick.RemoveAllListeners();

        btn_Back.onClick.AddListener(() =>
        {
            Hide();
        });

        btn_seasonRank.onClick.RemoveAllListeners();
        btn_seasonRank.onClick.AddListener(() =>
        {
            ShowRank(eRankType.season);
        });

        btn_historyRank.onClick.RemoveAllListeners();
        btn_historyRank.onClick.AddListener(() =>
        {
            ShowRank(eRankType.history);
        });
    }

    //初始化窗口数据
    protected override void InitWindowCoreData()
    {
        base.InitWindowCoreData();
        windowData.windowType = UIWindowType.PopUp;
    }

    /// <summary>
    /// 设置自己的排名
    /// </summary>
    /// <param name="type"></param>
    public void SetMyRank(eRankType type)
    {
        // Stored ranks are zero-based: 0 shows "1" with GetMedalByRank(1), 5 shows "6" with no
        // medal, and a negative value shows text 2606 instead of a number. InitSelfInfo fills
        // name, id and grade first.
        InitSelfInfo(type);
        if (type == eRankType.season)
        {
            // Only the first entry of the season data is read; no entry or a null value shows text
            // 2606 and hides the medal, as a negative rank does.
            if (HttpDataManager.Instance.seasonRankInfo.Count > 0)
            {
                if (HttpDataManager.Instance.seasonRankInfo[0].value != null)
                {
                    SeasonRankContent content = HttpDataManager.Instance.seasonRankInfo[0].value;
                    txt_myRank.text = content.your_season_rank < 0 ? Singleton<CoreStaticData>.GetInstance().GetText(2606) : (content.your_season_rank + 1).ToString();
                    // A medal is shown only for stored ranks 0 to 2 (places 1 to 3); any other value hides it.
                    if (content.your_season_rank >= 0 && content.your_season_rank < 3)
                    {
                        ObjSetActive(img_medal.gameObject, true);
                        img_medal.sprite = Singleton<UIArithmeticManager>.GetInstance().GetMedalByRank(content.your_season_rank + 1);
                    }
                    else
                    {
                        ObjSetActive(img_medal.gameObject, false);
                    }
                }
                else
                {
                    ObjSetActive(img_medal.gameObject, false);
                    txt_myRank.text = Singleton<CoreStaticData>.GetInstance().GetText(2606);
                }
            }
            else
            {
                ObjSetActive(img_medal.gameObject, false);
                txt_myRank.text = Singleton<CoreStaticData>.GetInstance().GetText(2606);
            }
        }
        else if (type == eRankType.history)
        {
            // Same rules as the season branch, applied to historyRankInfo and your_history_rank.
            if (HttpDataManager.Instance.historyRankInfo.Count > 0)
            {
                if (HttpDataManager.Instance.historyRankInfo[0].value != null)
                {
                    HistoryRankContent content = HttpDataManager.Instance.historyRankInfo[0].value;
                    txt_myRank.text = content.your_history_rank < 0 ? Singleton<CoreStaticData>.GetInstance().GetText(2606) : (content.your_history_rank + 1).ToString();
                    if (content.your_history_rank >= 0 && content.your_history_rank < 3)
                    {
                        ObjSetActive(img_medal.gameObject, true);
                        img_medal.sprite = Singleton<UIArithmeticManager>.GetInstance().GetMedalByRank(content.your_history_rank + 1);
                    }
                    else
                    {
                        ObjSetActive(img_medal.gameObject, false);
                    }
                }
                else
                {
                    ObjSetActive(img_medal.gameObject, false);
                    txt_myRank.text = Singleton<CoreStaticData>.GetInstance().GetText(2606);
                }
            }
            else
            {
                ObjSetActive(img_medal.gameObject, false);
                txt_myRank.text = Singleton<CoreStaticData>.GetInstance().GetText(2606);
            }
        }
    }


    /// <summary>
    /// Grade comes from seasonhonormax or historyhonormax cast to int: its dan_name is the score
    /// text, its dan_icon keys resourceDic for the icon sprite, all_star above 0 picks the bone
    /// display over the star count, and dan_num sets the level bars. With no current player nothing
    /// changes.
    /// </summary>
    private void InitSelfInfo(eRankType type)
    {
        if (CoreDataManager.instance.CurrentPlayer != null)
        {
            txt_myID.text = CoreDataManager.instance.CurrentPlayer.ID.ToString();
            txt_myName.text = CoreDataManager.instance.CurrentPlayer.name;
            if (type == eRankType.season)
            {
                txt_myScore.text = Singleton<CoreStaticData>.GetInstance().GetText(Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax).dan_name);
                img_gradeIcon.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite(Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax).dan_icon].resource);
                if (Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax).all_star > 0)//如果骨头是碎的 足够碎骨合成
                {
                    SetBoneAct(Singleton<RankDataManager>.GetInstance().GetStarsInRank((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax));
                }
                else
                {
                    SetStarsNum(Singleton<RankDataManager>.GetInstance().GetStarsInRank((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax));
                }
                SetGradeLevel(Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax).dan_num);

            }
            else if (type == eRankType.history)
            {
                txt_myScore.text = Singleton<CoreStaticData>.GetInstance().GetText(Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.historyhonormax).dan_name);
                img_gradeIcon.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite(Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.historyhonormax).dan_icon].resource);
                if (Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.historyhonormax).all_star > 0)//如果骨头是碎的 足够碎骨合成
                {
                    SetBoneAct(Singleton<RankDataManager>.GetInstance().GetStarsInRank((int)CoreDataManager.instance.CurrentPlayer.historyhonormax));
                }
                else
                {
                    SetStarsNum(Singleton<RankDataManager>.GetInstance().GetStarsInRank((int)CoreDataManager.instance.CurrentPlayer.historyhonormax));
                }
                SetGradeLevel(Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.historyhonormax).dan_num);
            }
        }
    }
    /// <summary>
    /// 显示排行榜
    /// </summary>
    public void ShowRank(eRankType type)
    {
        // DestroyItem must run before ShowRankItems, which clears m_itemList; in the other order
        // the old rows would never be despawned. StopMovement drops scroll velocity left over from
        // the previous tab.
        DestroyItem();
        SetBtn(type);
        scrollView.StopMovement();
        ShowRankItems(type);
        SetMyRank(type);//显示自己的排名
    }

    /// <summary>
    /// 显示item
    /// </summary>
    /// <param name="type"> 赛季排行 历史排行</param>
	public void ShowRankItems(eRankType type)
    {
        m_itemList.Clear();
        // A tab without data shows no rows, not the other tab's.
        m_rankInfo = new List<RankItem>();
        if (type == eRankType.season)
        {
            if (HttpDataManager.Instance.seasonRankInfo.Count > 0)
            {
                if (HttpDataManager.Instance.seasonRankInfo[0].value != null && HttpDataManager.Instance.seasonRankInfo[0].value.zrevrange != null)
                {
                    // This is the manager's list object itself, not a copy, so rows show what it
                    // holds when each row is filled.
                    m_rankInfo = HttpDataManager.Instance.seasonRankInfo[0].value.zrevrange;
                }
            }
        }
        else if (type == eRankType.history)
        {
            if (HttpDataManager.Instance.historyRankInfo.Count > 0)
            {
                if (HttpDataManager.Instance.historyRankInfo[0].value != null && HttpDataManager.Instance.historyRankInfo[0].value.zrevrange != null)
                {
                    m_rankInfo = HttpDataManager.Instance.historyRankInfo[0].value.zrevrange;
                }
            }
        }
        if (warpContent != null)
        {
            // Prefab path and callback are set on every call, before Init is handed the row count.
            warpContent.goItemPrefabPath = "RankItem";
            warpContent.onInitializeItem = InitRankitem;
            // The row count comes from m_rankInfo, this tab's list or none.
            warpContent.Init(m_rankInfo.Count);
        }

        if (contentRectTran != null)
        {
            // Puts the content back at the top when a previous scroll left it elsewhere.
            if (contentRectTran.anchoredPosition3D.y != 0f)
            {
                contentRectTran.anchoredPosition3D = Vector3.zero;
            }
        }
    }


    //填充内容
    private void InitRankitem(GameObject go, int dataIndex)
    {
        // dataIndex is zero-based: index 0 shows rank "1", while SetMedal and SetBg get the raw
        // index. Rows are reused while scrolling, so the Contains check stops one row being listed
        // twice. A GameObject without UIRankItem is left untouched.
        UIRankItem item = go.GetComponent<UIRankItem>();
        if (item != null)
        {
            info = m_rankInfo[dataIndex];
            if (!m_itemList.Contains(item))
            {
                m_itemList.Add(item);
            }
            item.SetRank((dataIndex + 1).ToString());
            item.SetMedal(dataIndex);
            item.SetBg(dataIndex);
            item.SetName(info.name);
            // Each row's grade is looked up from its val the same way InitSelfInfo does it for the
            // player.
            item.SetScore(Singleton<CoreStaticData>.GetInstance().GetText(Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation(info.val).dan_name));
            item.SetGradeLevel(Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation(info.val).dan_num);
            item.SetGradeIcon(Singleton<ResourcesManager>.GetInstance().GetSprite(Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation(info.val).dan_icon].resource));
            if (Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation(info.val).all_star>0)//如果骨头是碎的 足够碎骨合成
            {
                item.SetBoneAct(Singleton<RankDataManager>.GetInstance().GetStarsInRank(info.val));
            }
            else
            {
                item.SetStarsNum(Singleton<RankDataManager>.GetInstance().GetStarsInRank(info.val));
            }
        }
    }

    /// <summary>
    /// 根据枚举设置按钮状态
    /// </summary>    
    public void SetBtn(eRankType type)
    {
        // The selected tab gets sprite "biaoqian1" at 274 by 70 and the other "biaoqian2" at 274
        // by 62; any other type changes neither.
        if (type == eRankType.season)
        {
            btn_seasonRank.image.sprite = GetBtnSprite(true);
            rect_seasonRank.sizeDelta = new Vector2(274, 70);
            btn_historyRank.image.sprite = GetBtnSprite(false);
            rect_historyRank.sizeDelta = new Vector2(274, 62);
        }
        else if (type == eRankType.history)
        {
            btn_historyRank.image.sprite = GetBtnSprite(true);
            rect_historyRank.sizeDelta = new Vector2(274, 70);
            btn_seasonRank.image.sprite = GetBtnSprite(false);
            rect_seasonRank.sizeDelta = new Vector2(274, 62);

        }
    }

    //获取按钮的Sprite
    public Sprite GetBtnSprite(bool value)
    {
        if (value)
        {
            return Singleton<ResourcesManager>.GetInstance().GetSprite("biaoqian1");
        }
        else
        {
            return Singleton<ResourcesManager>.GetInstance().GetSprite("biaoqian2");
        }
    }

    /// <summary>
    /// 销毁item
    /// </summary>
    public void DestroyItem()
    {        
        // Each filled row's transform goes to ResourcesManager.DespawnObj under eResourcesType.UI;
        // the list is then emptied so the next fill starts fresh.
        for (int i = 0; i < m_itemList.Count; i++)
        {
            Singleton<ResourcesManager>.GetInstance().DespawnObj(eResourcesType.UI, m_itemList[i].transform);
        }
        m_itemList.Clear();
    }

    /// <summary>
    /// 设置段位等级
    /// </summary>
    /// <param name="num"></param>
    public void SetGradeLevel(int num)
    {
        //显示出符合的条
        if (num == 1)
        {
            // Bars show cumulatively: 1 shows the first, 2 the first two, 3 all three; any other
            // value, 0 or 4 included, hides all.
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


	#region 公共方法
    /// <summary>
   /// 设置段位碎骨的状态
   /// </summary>
   /// <param name="num"></param>
    public void SetBoneAct(int num)
    {
        // The bone container is shown and the star count hidden; bone i is active while i is below
        // num, so num 2 over four bones shows the first two, and a num above the length shows all.
        myBonesParent.gameObject.SetActive(true);
        myStarsNumParent.gameObject.SetActive(false);
        if (bonesParent != null)
        {
            for (int i = 0; i < bonesParent.Length; i++)
            {
                if (num > i)
                {
                    ObjSetActive(bonesParent[i].gameObject, true);
                }
                else
                {
                    ObjSetActive(bonesParent[i].gameObject, false);
                }
            }
        }
    }

    /// <summary>
    /// 设置星星数量的状态
    /// </summary>
    /// <param name="num"></param>
    public void SetStarsNum(int num)
    {
        // Swaps to the star count and writes it after "X ", e.g. "X 5".
        myBonesParent.gameObject.SetActive(false);
        myStarsNumParent.gameObject.SetActive(true);
        txt_myRankStars.text = "X " + num;
    }

	#endregion
	#region 默认方法

	/// <summary>
	/// Rows go back to the pool after the base hide.
	/// </summary>
	public override void HideWindow(Action action = null)
    {
        base.HideWindow(action);
        DestroyItem();
    }

    /// <summary>
    /// IsLock is false while the window grows to 1.15; the completion settles it to 1 over 0.08
    /// seconds and sets IsLock. ShowRank runs straight away, so the window opens on the season tab
    /// each time.
    /// </summary>
    public override void ShowWindow(BaseWindowContextData contextData = null)
    {
        base.ShowWindow(contextData);
        IsLock = false;
        EnterAnimation(() =>
        {
            winScale.DOScale(new Vector3(1f, 1f, 1f), 0.08f);
            IsLock = true;
        });
        ShowRank(eRankType.season);
    }


	#endregion
	#region 动画回调
	public void EnterAnimation(Action onComplete)
    {
        // Starts from scale 0 and grows to 1.15 over 0.1 seconds before the callback, which is
        // cleared after its single call.
        winScale.transform.localScale = Vector3.zero;
        winScale.DOScale(Vector3.one * 1.15f, 0.1f).OnComplete(()=> 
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

    private void Hide()
    {
        // Close runs a short punch, then shrinks in ShrinkThenHide, then hides; the hide waits for both.
        winScale.DOPunchScale(Vector3.one * 0.15f, 0.15f, 1, 0.08f).OnComplete(ShrinkThenHide);
    }


    /// <summary>
    /// Shrinks to half size over 0.03 seconds; only its completion asks UICenterMasterManager to
    /// hide this window by ID.
    /// </summary>
    private void ShrinkThenHide()
    {
        winScale.DOScale(Vector3.one * 0.5f, 0.03f).OnComplete(()=> { UICenterMasterManager.Instance.HideWindow(ID); });
    }
    /// <summary>
    /// 设置激活状态
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="value"></param>
    private void ObjSetActive(GameObject obj,bool value)
    {
        // SetActive is called only when the state would change.
        if (obj.activeSelf != value)
        {
            obj.SetActive(value);
        }
        else return;
    }
    #endregion
}
