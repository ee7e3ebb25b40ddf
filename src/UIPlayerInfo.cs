/*
 * Shows the current player's profile: label texts come once from the static text table, and value
 * texts are refilled from CoreDataManager.instance.CurrentPlayer on every show. InitWindowOnAwake
 * finds each child Text by name, wires the back button and fills the labels through InitCTxt and
 * SetCText. ShowWindow unlocks the window, fades the mask out and relocks it when the fade ends,
 * while InitData fills the values at once. The back button leads to Hide, which shows the main
 * menu and then hides this window by ID.
 */
using UnityEngine;
using UnityEngine.UI;
using UIFrameWork;
using System;
using DG.Tweening;

/// <summary>
/// 个人资料界面
/// </summary>
public class UIPlayerInfo : UIBaseWindow, IWindowAnimation {

	#region 组件
    private Text c_txt_currRank;
    private Text c_txt_singlePlayCount;
    private Text c_txt_teamPlayCount;
    private Text c_txt_killTotal;
    private Text c_txt_historyRank;
    private Text c_txt_singleMVPCount;
    private Text c_txt_teamMVPCount;
    private Text c_txt_maxPoint;
    private Text c_txt_btnBack;

    //返回按钮
    public Button btn_Back;
    /// <summary>
    /// InitWindowOnAwake does not look this up, so it must already point at a CanvasGroup before
    /// ShowWindow runs EnterAnimation.
    /// </summary>
    public CanvasGroup mask;
    

    public Text c_txt_title;
    //需要显示的数据
    public Text txt_currRank;
    public Text txt_singlePlayCount;
    public Text txt_teamPlayCount;
    public Text txt_killTotal;
    public Text txt_historyRank;
    public Text txt_singleMVPCount;
    public Text txt_teamMVPCount;
    public Text txt_maxPoint;
    public Text txt_myId;
    public Text txt_myName;
    

	#endregion

	#region 默认方法
	protected override void SetWindowId()
	{
		ID = WindowID.WindowID_PlayerInfo;
	}

	public override void InitWindowOnAwake()
	{
		base.InitWindowOnAwake ();

        // The back button is the child named "B_Btn_Back", not "btn_Back".
        btn_Back = GameUtility.FindDeepChild<Button>(gameObject, "B_Btn_Back");

        //个人信息的数据 对应服务器
        txt_currRank = GameUtility.FindDeepChild<Text>(gameObject, "txt_currRank");
        txt_singlePlayCount = GameUtility.FindDeepChild<Text>(gameObject, "txt_singlePlayCount");
        txt_teamPlayCount = GameUtility.FindDeepChild<Text>(gameObject, "txt_teamPlayCount");
        txt_killTotal = GameUtility.FindDeepChild<Text>(gameObject, "txt_killTotal");
        txt_historyRank = GameUtility.FindDeepChild<Text>(gameObject, "txt_historyRank");
        txt_singleMVPCount = GameUtility.FindDeepChild<Text>(gameObject, "txt_singleMVPCount");
        txt_teamMVPCount = GameUtility.FindDeepChild<Text>(gameObject, "txt_teamMVPCount");
        txt_maxPoint = GameUtility.FindDeepChild<Text>(gameObject, "txt_maxPoint");
        txt_myId = GameUtility.FindDeepChild<Text>(gameObject, "txt_myId");
        txt_myName = GameUtility.FindDeepChild<Text>(gameObject, "txt_myName");
        //添加事件
        btn_Back.onClick.AddListener(() =>
        {
            // The click starts a coroutine on this window that hands Hide and a 0.1 delay to
            // DelayToInvoke.DelayToInvokeDo.
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                Hide();
            },0.1f));
        });
        //当前段位
        c_txt_currRank = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_currRank");
        c_txt_singlePlayCount = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_singlePlayCount");
        c_txt_teamPlayCount = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_teamPlayCount");
        c_txt_killTotal = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_killTotal");
        c_txt_historyRank = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_historyRank");
        c_txt_singleMVPCount = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_singleMVPCount");
        c_txt_teamMVPCount = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_teamMVPCount");
        c_txt_maxPoint = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_maxPoint");
        c_txt_btnBack = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_btnBack");
        c_txt_title = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_title");
        // Runs after every c_txt_ lookup because it writes to those fields.
        InitCTxt();
    }

    /// <summary>
    /// 初始化静态文本
    /// </summary>
    private void InitCTxt()
    {
        SetCText(c_txt_currRank, 2205);
        SetCText(c_txt_singlePlayCount, 2207);
        SetCText(c_txt_teamPlayCount, 2208);
        SetCText(c_txt_killTotal, 2212);
        SetCText(c_txt_historyRank, 2206);
        SetCText(c_txt_singleMVPCount, 2210);
        SetCText(c_txt_teamMVPCount, 2211);
        SetCText(c_txt_maxPoint, 2213);
        SetCText(c_txt_btnBack,2309);
        SetCText(c_txt_title,2201);
    }

    /// <summary>
    /// 给静态文本赋值
    /// </summary>
    /// <param name="txt"></param>
    /// <param name="id"></param>
    private void SetCText(Text txt, int id)
    {
        // A child that was not found leaves its field null, and that label is skipped instead of
        // throwing; the number is a text id passed to CoreStaticData.GetText.
        if (txt != null)
        {
            txt.text = Singleton<CoreStaticData>.GetInstance().GetText(id);
        }
    }

	
	public override void ShowWindow(BaseWindowContextData contextData)
	{
        base.ShowWindow(contextData);
        // Reset, unlock, animate, then fill data; this order must stay.
        ResetAnimation();
        //这里的属性的顺序不要改
        IsLock = false;
        // IsLock stays false during the 0.3-second fade and becomes true only in its completion
        // callback; InitData below does not wait for the fade.
        EnterAnimation(() =>
        {
            IsLock = true;
        });
        InitData();
	}

    /// <summary>
    /// base.HideWindow is not called: the object is deactivated directly and the callback, if
    /// given, runs at once.
    /// </summary>
    public override void HideWindow(Action action = null)
    {
        /*
         * 注:这里不要修改
         * 当其他窗口调用HideWindow方法时,执行的是这边的方法
         */
        gameObject.SetActive(false);
        if (action != null)
        {
            action();
        }
    }
    /// <summary>
    /// 更新个人信息的数据
    /// </summary>
    public void InitData()
    {
        // If the manager or the current player is null, the value texts keep whatever they showed
        // before.
        if (CoreDataManager.instance != null)
        {        	
            if (CoreDataManager.instance.CurrentPlayer != null)
            {
                // Both ranks come from honor maxima cast to int: the season maximum gives the
                // current rank and the all-time maximum the history rank; dan_name is a text id.
                GRADE gradeData=Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax);
                GRADE allGradeData=Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.historyhonormax);
                txt_currRank.text = Singleton<CoreStaticData>.GetInstance().GetText(gradeData.dan_name);
                txt_singlePlayCount.text = CoreDataManager.instance.CurrentPlayer.meleebattlecount.ToString();
                txt_teamPlayCount.text = CoreDataManager.instance.CurrentPlayer.teambattlecount.ToString();
                txt_killTotal.text = CoreDataManager.instance.CurrentPlayer.killtotal.ToString();
                txt_historyRank.text = Singleton<CoreStaticData>.GetInstance().GetText(allGradeData.dan_name);
                txt_singleMVPCount.text = CoreDataManager.instance.CurrentPlayer.meleechampioncount.ToString();
                txt_teamMVPCount.text = CoreDataManager.instance.CurrentPlayer.teamchampioncount.ToString();
                txt_maxPoint.text = CoreDataManager.instance.CurrentPlayer.weightpointmax.ToString();
                txt_myName.text = CoreDataManager.instance.CurrentPlayer.name; 
                txt_myId.text = CoreDataManager.instance.CurrentPlayer.ID.ToString();
            }
        }
	}

	#endregion

	#region 动画回调
	/// <summary>
	/// The mask starts fully opaque and fades to alpha 0 over 0.3 seconds with Ease.Flash; the
	/// callback is cleared after its single call.
	/// </summary>
	public void EnterAnimation(Action onComplete)
	{
        mask.alpha = 1f;
        mask.DOFade(0f, 0.3f).SetEase(Ease.Flash).OnComplete(()=>
        {
            if (onComplete != null)
            {
                onComplete();
                onComplete = null;
            }
        });
	}

	/// <summary>
	/// Has no body, so no quit animation plays.
	/// </summary>
	public void QuitAnimation(System.Action onComplete)
	{
		
	}

	/// <summary>
	/// Has no body, so the call in ShowWindow changes nothing.
	/// </summary>
	public void ResetAnimation()
	{
		
	}

  

    /// <summary>
    /// 隐藏窗口
    /// </summary>
    public void Hide()
    {
        // The main menu is shown before this window is hidden.
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_MainMenu, null);
        UICenterMasterManager.Instance.HideWindow(ID);
    }
	#endregion

}
