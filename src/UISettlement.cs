/*
 * Shows the end-of-match results as either a per-player ranking or a team ranking, chosen by the
 * current win conditions, and handles the replay and back-to-menu buttons. ShowWindow despawns old
 * rows, starts the mask fade, then GameSettlement sorts the data and gives a UIWarpContent a row
 * count and a fill callback (InitSingleRank or InitSettlementitem). Filled rows are recorded in
 * m_singleSettlementItems and m_itemList so DestroyAllItem can return them to the pool on the next
 * show or hide. Statistics events for the local player are sent while rows and labels are filled.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UIFrameWork;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UISettlement : UIBaseWindow, IWindowAnimation
{
	#region 文本元素

	/// <summary>
	/// The c_text_ fields are static header labels; InitWindowOnAwake gives them their localized
	/// text once, from CoreStaticData text IDs, and nothing here changes them afterwards.
	/// </summary>
	private Text c_text_myRank;
	private Text c_text_title;
	private Text c_text_btnBack;
	private Text c_text_btnReplay; 
	private Text c_text_single_rank;
	private Text c_text_single_pointMax;
	private Text c_text_single_killEnemy;
	private Text c_text_single_killStreak;
	private Text c_text_single_killedEnemy;
	private Text c_text_single_currPoint;
	private Text c_text_team_rank;
	private Text c_text_team_name;
	private Text c_text_team_kill;
	private Text c_text_team_killed;
	private Text c_text_team_pointMax;
	private Text c_text_team_score;
	/// <summary>
	/// These three strings are never shown directly; SetWinTitle joins the title string with either
	/// the first or the second string.
	/// </summary>
	private string c_string_team_rankTitle;
	private string c_string_team_first;
	private string c_string_team_second;

	#endregion


	protected override void SetWindowId()
	{
		// GameInfoPushOver passes this ID to CloseWindow to close this window once a replay has
		// started.
		ID = UIFrameWork.WindowID.WindowID_Settlement;
	}

	#region 私有变数区

	/// <summary>
	/// Players sorted for the win condition; an entry's index is its rank minus one, and both
	/// InitSingleRank and ShowSelf read it by that index.
	/// </summary>
	private List<NetPLAYER> m_singlePlayerinfo = new List<NetPLAYER>();
	/// <summary>
	/// Single-table rows filled so far, kept so DestroyItem can despawn them to the pool.
	/// </summary>
	private List<SingleSettlementItem> m_singleSettlementItems = new List<SingleSettlementItem>();


	/// <summary>
	/// content, mask, firstContent, secondContent, tran_TeamSettlement and tran_SingleSettlement
	/// are not looked up in InitWindowOnAwake, so they keep whatever value they are given from
	/// outside, such as the Inspector; EnterAnimation and the Show methods use them directly.
	/// </summary>
	public Transform content;
	public CanvasGroup mask;

	//队伍内容
	public UIWarpContent team_warpContent;
	public UIWarpContent single_warpContent;
	public Transform tran_TeamSettlement;
	public Transform tran_SingleSettlement;
	public RectTransform team_content;
	public RectTransform single_content;
	/// <summary>
	/// These and the warp contents, scroll contents and img_ references are overwritten by name
	/// lookup in InitWindowOnAwake, so a value set elsewhere before Awake does not survive.
	/// </summary>
	public Button btn_Back;
	public Button btn_RePlay;
	public Text txt_rank;
	public Text txt_name;
	public Text txt_killEnemy;
	public Text txt_killedEnemy;
	public Text txt_killStreak;
	public Text txt_currPoint;
	public Text txt_pointMax;
	public Image img_MyMedal;
	public Transform firstContent;
	public Transform secondContent;
	public Image img_firstBg;
	public Image img_secondBg;
	public Text txt_firstScore;
	public Text txt_secondScore;
	public Text txt_winTitle;
	/// <summary>
	/// Shared buffer: GetAllTeamInfo clears and refills it on each team settlement, and TeamSort
	/// reorders it in place.
	/// </summary>
	public List<SettlementTeamInfo> teamInfoList=new List<SettlementTeamInfo>();
	#endregion
	/// <summary>
	/// Flattened team rows, a header followed by that team's players for each team, indexed by
	/// InitSettlementitem with the warp content's data index.
	/// </summary>
	private List<SettlementNetPLAYER> m_AllNetPlayer;
	/// <summary>
	/// Runs once when the window is created: after the base and core-data setup it finds child
	/// objects by name with GameUtility.FindDeepChild, wires both buttons and fills the static
	/// labels.
	/// </summary>
	public override void InitWindowOnAwake()
	{
		base.InitWindowOnAwake();
		InitWindowCoreData();
		btn_Back = GameUtility.FindDeepChild<Button>(this.gameObject, "B_Btn_Back");
		btn_RePlay = GameUtility.FindDeepChild<Button>(this.gameObject, "S_Btn_Replay");
		txt_rank = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_rank");
		txt_name = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_name");
		txt_killEnemy = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_killEnemy");
		txt_killedEnemy = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_killedEnemy");
		txt_killStreak = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_killStreak");
		txt_currPoint = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_currPoint");
		txt_pointMax = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_pointMax");
		txt_firstScore = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_firstScore");
		txt_secondScore = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_secondScore");
		txt_winTitle = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_winTitle");
		team_content = GameUtility.FindDeepChild<RectTransform>(this.gameObject, "team_content");
		single_content = GameUtility.FindDeepChild<RectTransform>(this.gameObject, "single_content");
		team_warpContent = GameUtility.FindDeepChild<UIWarpContent>(this.gameObject, "team_warpContent");
		single_warpContent = GameUtility.FindDeepChild<UIWarpContent>(this.gameObject, "single_warpContent");
		img_MyMedal = GameUtility.FindDeepChild<Image>(this.gameObject, "img_MyMedal");
		img_firstBg = GameUtility.FindDeepChild<Image>(this.gameObject, "img_firstBg");
		img_secondBg = GameUtility.FindDeepChild<Image>(this.gameObject, "img_secondBg");
		// The click lambdas call ReplayGame and BackMainMenu; InvokeReplay can also reach
		// ReplayGame by its name.
		btn_RePlay.onClick.AddListener(() => 
		{
			ReplayGame();
		});
		btn_Back.onClick.AddListener(() => 
		{
			BackMainMenu();
		});

		c_text_title = GameUtility.FindDeepChild<Text>(this.gameObject, "c_text_title");
		c_text_btnBack = GameUtility.FindDeepChild<Text>(this.gameObject, "c_text_btnBack");
		c_text_btnReplay = GameUtility.FindDeepChild<Text>(this.gameObject, "c_text_btnReplay");

		c_text_single_currPoint = GameUtility.FindDeepChild<Text>(this.gameObject, "text_single_currPoint");
		c_text_single_killedEnemy = GameUtility.FindDeepChild<Text>(this.gameObject, "text_single_killedEnemy");
		c_text_single_killEnemy = GameUtility.FindDeepChild<Text>(this.gameObject, "text_single_killEnemy");
		c_text_single_pointMax = GameUtility.FindDeepChild<Text>(this.gameObject, "text_single_pointMax");
		c_text_single_killStreak = GameUtility.FindDeepChild<Text>(this.gameObject, "text_single_killStreak");
		c_text_single_rank = GameUtility.FindDeepChild<Text>(this.gameObject, "text_single_rank");

		c_text_team_kill = GameUtility.FindDeepChild<Text>(this.gameObject, "text_team_kill");
		c_text_team_killed = GameUtility.FindDeepChild<Text>(this.gameObject, "text_team_killed");
		c_text_team_name = GameUtility.FindDeepChild<Text>(this.gameObject, "text_team_name");
		c_text_team_pointMax = GameUtility.FindDeepChild<Text>(this.gameObject, "text_team_pointMax");
		c_text_team_rank = GameUtility.FindDeepChild<Text>(this.gameObject, "text_team_rank");
		c_text_team_score = GameUtility.FindDeepChild<Text>(this.gameObject, "text_team_score");

		c_text_myRank = GameUtility.FindDeepChild<Text>(this.gameObject, "c_text_myRank");

		// Label texts come from CoreStaticData by numeric text ID; one ID can label both tables,
		// as the kill columns show.
		c_text_title.text = CoreStaticData.GetInstance().GetText(2001);
		c_text_btnBack.text = CoreStaticData.GetInstance().GetText(2007);
		c_text_btnReplay.text = CoreStaticData.GetInstance().GetText(2008);

		c_text_single_currPoint.text = CoreStaticData.GetInstance().GetText(2006);
		c_text_single_killedEnemy.text = CoreStaticData.GetInstance().GetText(2024);
		c_text_single_killEnemy.text = CoreStaticData.GetInstance().GetText(2005);
		c_text_single_pointMax.text = CoreStaticData.GetInstance().GetText(2004);
		c_text_single_killStreak.text = CoreStaticData.GetInstance().GetText(2021);
		c_text_single_rank.text = CoreStaticData.GetInstance().GetText(1902);

		c_text_team_kill.text = CoreStaticData.GetInstance().GetText(2005);
		c_text_team_killed.text = CoreStaticData.GetInstance().GetText(2024);
		c_text_team_name.text = CoreStaticData.GetInstance().GetText(2003);
		c_text_team_pointMax.text = CoreStaticData.GetInstance().GetText(2006);
		c_text_team_rank.text = CoreStaticData.GetInstance().GetText(2023);
		c_text_team_score.text = CoreStaticData.GetInstance().GetText(2022);

		// Stored as strings so SetWinTitle can combine them later.
		c_string_team_rankTitle = CoreStaticData.GetInstance().GetText(2017);
		c_string_team_first = CoreStaticData.GetInstance().GetText(1306);
		c_string_team_second = CoreStaticData.GetInstance().GetText(1307);

		c_text_myRank.text = CoreStaticData.GetInstance().GetText(2603);

	}

	#region 运行方法
	#region Window静态方法
	/// <summary>
	/// Despawns both row sets and moves both scroll contents back to zero offset, so the window is
	/// empty and unscrolled when next shown.
	/// </summary>
	public override void HideWindow(Action action = null)
	{
		base.HideWindow(action);
		this.DestroyAllItem();
		Init();
	}
	/// <summary>
	/// Order matters: old rows are despawned before GameSettlement makes the warp contents create
	/// new ones, and ShowSelf, reached through GameSettlement, sends its first-game rank event
	/// before UmengEvent calls SetUmengGuidance, which would otherwise block that event.
	/// </summary>
	public override void ShowWindow(BaseWindowContextData contextData)
	{
		this.gameObject.SetActive(true);
		DestroyAllItem();
		// IsLock stays false while the fade runs and is set to true in the fade's completion
		// callback.
		IsLock = false;
		EnterAnimation(() =>
		{
			IsLock = true;
		});
		
		GameSettlement(MainGameManager.GetInstance().currWinCondition);

		if (CoreDataManager.instance.isNewPlayer)
		{
			UmengEvent();
		}
		Init();
	}
	#endregion

	/// <summary>
	/// Puts both scroll content RectTransforms back at the origin; the checks only skip the
	/// assignment when they are already there.
	/// </summary>
	public void Init()
	{
		if (team_content.anchoredPosition3D != Vector3.zero)
		{
			team_content.anchoredPosition3D = Vector3.zero;
		}
		if (single_content.anchoredPosition3D != Vector3.zero)
		{
			single_content.anchoredPosition3D = Vector3.zero;
		}
	}

    /// <summary>
    /// Sends six first-game statistics for the current mode only while IsExitUmengGuidance returns
    /// false, then calls SetUmengGuidance after the sends so the flag check decides later
    /// settlements.
    /// </summary>
    private void UmengEvent()
    {
		if (!PlayerUmengData.GetInstance().IsExitUmengGuidance())
	    {
		    DataStatisticsManager.GetInstance().FirstGameDeth(CoreDataManager.instance.CurrentPlayer.killed_enemy, MainGameManager.GetInstance().currGameMod);
		    DataStatisticsManager.GetInstance().FirstGameEatFood(CoreDataManager.instance.CurrentPlayer.kill_food, MainGameManager.GetInstance().currGameMod);
		    DataStatisticsManager.GetInstance().FirstGameKill(CoreDataManager.instance.CurrentPlayer.kill_enemy, MainGameManager.GetInstance().currGameMod);
		    // The level is derived from the player's highest point total, cast to int, through
		    // RoleEvolveManager.GetLevelBySatiation.
		    DataStatisticsManager.GetInstance().FirstGameMaxLevel(
			    RoleEvolveManager.GetInstance().GetLevelBySatiation((int)CoreDataManager.instance.CurrentPlayer.cur_point_max),
			    MainGameManager.GetInstance().currGameMod);
		    DataStatisticsManager.GetInstance().FirstGameMulkill(CoreDataManager.instance.CurrentPlayer.kill_streakmax, MainGameManager.GetInstance().currGameMod);
		    DataStatisticsManager.GetInstance().FirstUseProp(CoreDataManager.instance.CurrentPlayer.use_item_count, MainGameManager.GetInstance().currGameMod);
		    PlayerUmengData.GetInstance().SetUmengGuidance();
	    }
    }
    ////显示的方法
    public void GameSettlement(eWinCondition type)
    {
	    // The two checks are independent and read MainGameManager instead of the type argument;
	    // type only picks the single-ranking sort. If no checked condition matches, neither table
	    // is filled.
	    if (MainGameManager.GetInstance().IsWinConditionType(eWinCondition.SingleKillCount) || MainGameManager.GetInstance().IsWinConditionType(eWinCondition.SinglePoint))
		    ShowSingleSettlement(type);

	    if (MainGameManager.GetInstance().IsWinConditionType(eWinCondition.TeamPoint) || MainGameManager.GetInstance().IsWinConditionType(eWinCondition.TeamKillCount))
		    ShowTeamSettlement();
    }

    /// <summary>
    /// Does nothing when GetAllPlayers returns null; otherwise shows the single table, hides the
    /// team one, sorts the players for the condition and gives the warp content the row count and
    /// fill callback.
    /// </summary>
    public void ShowSingleSettlement(eWinCondition type)
    {
	    if (CoreDataManager.instance.GetAllPlayers() != null)
	    {
		    SetObj(tran_SingleSettlement.gameObject, true);
		    SetObj(tran_TeamSettlement.gameObject, false);
		    // Only empties the record; when reached from ShowWindow, DestroyAllItem has already
		    // despawned the rows it held.
		    m_singleSettlementItems.Clear();
		    m_singlePlayerinfo = UIArithmeticManager.GetInstance().SortByWinCondition(type, CoreDataManager.instance.GetAllPlayers());
		    if (single_warpContent != null)
		    {
			    single_warpContent.goItemPrefabPath = "SingleSettlementItem";
			    single_warpContent.onInitializeItem = InitSingleRank;
			    single_warpContent.Init(m_singlePlayerinfo.Count);
		    }
		    // ShowSelf reads the same sorted list, so the local summary rank matches the table
		    // row.
		    ShowSelf(m_singlePlayerinfo);
	    }
    }

    public void ShowTeamSettlement()
    {
	    // Shows the team table and hides the single one, then builds the team rows.
	    SetObj(tran_SingleSettlement.gameObject, false);
	    SetObj(tran_TeamSettlement.gameObject, true);
	    ShowSettlementItems();
    }
    //单人
    private void InitSingleRank(GameObject go, int dataIndex)
    {
	    // Fill callback for one single-table row: dataIndex is the row's place in
	    // m_singlePlayerinfo, so the shown rank is dataIndex + 1; indexes past the list and
	    // objects without SingleSettlementItem are left untouched.
	    SingleSettlementItem singleSettlement = null;
	    if (dataIndex < m_singlePlayerinfo.Count)
	    {
		    singleSettlement = go.GetComponent<SingleSettlementItem>();
		    if (singleSettlement != null)
		    {
			    // A row object passed more than once is recorded once, so DestroyItem despawns it
			    // once.
			    if (!m_singleSettlementItems.Contains(singleSettlement))
			    {
				    m_singleSettlementItems.Add(singleSettlement);
			    }
			    singleSettlement.SetRank((dataIndex + 1).ToString());
			    singleSettlement.SetKillEnemy(m_singlePlayerinfo[dataIndex].kill_enemy.ToString());
			    singleSettlement.SetKilledEnemy(m_singlePlayerinfo[dataIndex].killed_enemy.ToString());
			    singleSettlement.SetNickName(m_singlePlayerinfo[dataIndex].name.ToString());
			    singleSettlement.SetPointMax(m_singlePlayerinfo[dataIndex].cur_point_max.ToString());
			    singleSettlement.SetKillStreak(m_singlePlayerinfo[dataIndex].kill_streakmax.ToString());
			    singleSettlement.SetCurrPoint(m_singlePlayerinfo[dataIndex].cur_point.ToString());
			    // Indexes 0 to 2, ranks 1 to 3, get a medal from GetMedalByRank; other rows hide
			    // the medal explicitly, since a pooled row that showed one before would keep it
			    // active.
			    if (dataIndex < 3)
			    {
				    if (!singleSettlement.medal.gameObject.activeSelf)
				    {
					    singleSettlement.medal.gameObject.SetActive(true);
				    }
				    singleSettlement.SetMedal(UIArithmeticManager.GetInstance().GetMedalByRank(dataIndex + 1));
			    }
			    else
			    {
				    if (singleSettlement.medal.gameObject.activeSelf)
				    {
					    singleSettlement.medal.gameObject.SetActive(false);
				    }
			    }
			    // Background alternates by index parity: even indexes such as 0 and 2 get
			    // "hongdui", odd ones get "landui".
			    if (dataIndex % 2 != 0)
			    {
				    singleSettlement.SetBg(ResourcesManager.GetInstance().GetSprite("landui"));
			    }
			    else
			    {
				    singleSettlement.SetBg(ResourcesManager.GetInstance().GetSprite("hongdui"));
			    }
		    }
	    }
    }
    /// <summary>
    /// Finds the current player's entry by ID; the loop index is the zero-based rank. If the player
    /// is not in the list, the summary labels keep their previous text.
    /// </summary>
    private void ShowSelf(List<NetPLAYER> _battleInfo)
    {
	    for (int i = 0; i < _battleInfo.Count; i++)
	    {
		    if (CoreDataManager.instance.CurrentPlayer.ID == _battleInfo[i].ID)
		    {
			    // Statistics and the label get rank + 1, so first place is reported as 1.
			    int rank = i;
			    //monster Id，Skin，rank(从0开始)，sceneid
			    DataStatisticsManager.GetInstance().MonsterAndSkinGameRank(CoreDataManager.instance.CurrMonsterId,
				    CoreDataManager.instance.CurrMonsterSkin,
				    rank + 1, CoreDataManager.instance.EnterGameInfo.SceneID);

			    if (CoreDataManager.instance.isNewPlayer && !PlayerUmengData.GetInstance().IsExitUmengGuidance())
				    DataStatisticsManager.GetInstance().FirstGameRank(rank + 1, monster.eMatchType.match_type_melee);

			    txt_rank.text = (rank + 1).ToString();
			    // Ranks 0 to 2 show the player's medal and send the top-three event; rank 0 also
			    // sends the first-place event for the scene.
			    if (rank < 3)
			    {
				    if (rank == 0) DataStatisticsManager.GetInstance().FirstFormSingleGame(CoreDataManager.instance.EnterGameInfo.SceneID);
				    if (!img_MyMedal.gameObject.activeSelf)
				    {
					    img_MyMedal.gameObject.SetActive(true);
				    }
				    img_MyMedal.sprite = UIArithmeticManager.GetInstance().GetMedalByRank(rank + 1);
				    DataStatisticsManager.GetInstance().TopThreeFormSingleGame(CoreDataManager.instance.EnterGameInfo.SceneID);
			    }
			    else
			    {
				    if (img_MyMedal.gameObject.activeSelf)
				    {
					    img_MyMedal.gameObject.SetActive(false);
				    }
			    }
			    // _battleInfo[rank] is the same entry as _battleInfo[i], because rank equals i.
			    txt_name.text = _battleInfo[rank].name.ToString();
			    txt_killEnemy.text = _battleInfo[rank].kill_enemy.ToString();
			    txt_killedEnemy.text = _battleInfo[rank].killed_enemy.ToString();
			    txt_killStreak.text = _battleInfo[rank].kill_streakmax.ToString();
			    txt_pointMax.text = _battleInfo[rank].cur_point_max.ToString();
			    txt_currPoint.text = _battleInfo[rank].cur_point.ToString();
		    }
	    }
    }
    //队伍
    public void ShowSettlementItems()
    {
		// Only empties the record; when reached from ShowWindow, DestroyAllItem has already
		// returned the previous rows to the pool.
		m_itemList.Clear();

	    // Collects each team's players and score, sorts the teams with the highest score first,
	    // then flattens them into header and player rows.
	    m_AllNetPlayer = GetAllNetPlayer(TeamSort(GetAllTeamInfo(MainGameManager.GetInstance().teamList)));

	    if (team_warpContent != null)
		{
		    team_warpContent.goItemPrefabPath = "TeamSettlementItem";
		    team_warpContent.onInitializeItem = InitSettlementitem;
		    team_warpContent.Init(m_AllNetPlayer.Count);
	    }
    }

   
    /// <summary>
    /// Fill callback for one team-table row. A header row (isPlayer false) shows the team's medal,
    /// title background, rank and "label: score", using its netPlayer only for the team tag. A
    /// player row shows the stats, the place within the team and the player's share of the team's
    /// points. dataIndex must stay below m_AllNetPlayer.Count, the count Init was given.
    /// </summary>
    private void InitSettlementitem(GameObject go, int dataIndex)
    {
	    TeamSettlementItem teamItem = go.GetComponent<TeamSettlementItem>();
	    if (teamItem != null)
	    {
		    SettlementNetPLAYER tempSettlementNp = m_AllNetPlayer[dataIndex];
		    if (!tempSettlementNp.isPlayer)
		    {
			    teamItem.SetDWNO1(true);
			    teamItem.SetTitleParent(true);
			    teamItem.SetInfoParent(false);
			    teamItem.SetBgRectTransform(tempSettlementNp.isPlayer);
			    teamItem.SetBgSprite(teamItem.GetTeamTitleBgSprite(tempSettlementNp.TeamRank));
			    teamItem.SetTeamMedalSprite(teamItem.GetTeamMedalSprite(tempSettlementNp.TeamRank));
			    teamItem.SetTeamScore(CoreStaticData.GetInstance().GetText(2016) + ": " + GetTeamScore(tempSettlementNp.netPlayer.team_tag).ToString());
			    teamItem.SetTeamRank(teamItem.GetTeamRank(tempSettlementNp.TeamRank));
		    }
		    else
		    {
			    if (tempSettlementNp.isPlayer)
			    {
				    teamItem.SetDWNO1(false);
				    teamItem.SetInfoParent(true);
				    teamItem.SetTitleParent(false);
				    teamItem.SetBgRectTransform(tempSettlementNp.isPlayer);
				    // The row number is the player's place in his team: the distance from the
				    // team's header row. Example: the row right under a header shows "1".
				    teamItem.SetRank((dataIndex - m_AllNetPlayer.FindLastIndex(dataIndex, p => !p.isPlayer)).ToString());
				    teamItem.SetName(tempSettlementNp.netPlayer.name);
				    teamItem.SetKill(tempSettlementNp.netPlayer.kill_enemy.ToString());
				    teamItem.SetKilled(tempSettlementNp.netPlayer.killed_enemy.ToString());
				    teamItem.SetConKill(tempSettlementNp.netPlayer.kill_streakmax.ToString());
				    teamItem.SetPointMax(tempSettlementNp.netPlayer.cur_point_max.ToString());
				    // Share of team points, e.g. 150 points in a team total of 600 shows "25.0%".
				    teamItem.SetCurrPoint(GetPercent(tempSettlementNp.netPlayer.cur_point, GetTeamScore(tempSettlementNp.netPlayer.team_tag)));
				    teamItem.SetBgSprite(teamItem.GetTeamBgSprite((eTeamColorTag)tempSettlementNp.netPlayer.team_tag));
				    if (tempSettlementNp.netPlayer.ID == CoreDataManager.instance.CurrentPlayer.ID)
				    {
					    teamItem.SetInfoParent(true);
					    teamItem.SetTitleParent(false);
					    teamItem.SetBgRectTransform(tempSettlementNp.isPlayer);
					    teamItem.SetRank((dataIndex - m_AllNetPlayer.FindLastIndex(dataIndex, p => !p.isPlayer)).ToString());
					    teamItem.SetName(tempSettlementNp.netPlayer.name);
					    teamItem.SetKill(tempSettlementNp.netPlayer.kill_enemy.ToString());
					    teamItem.SetKilled(tempSettlementNp.netPlayer.killed_enemy.ToString());
					    teamItem.SetConKill(tempSettlementNp.netPlayer.kill_streakmax.ToString());
					    teamItem.SetPointMax(tempSettlementNp.netPlayer.cur_point_max.ToString());
					    teamItem.SetCurrPoint(GetPercent(tempSettlementNp.netPlayer.cur_point, GetTeamScore(tempSettlementNp.netPlayer.team_tag)));
					    teamItem.SetBgSprite(teamItem.GetTeamBgSprite((eTeamColorTag)tempSettlementNp.netPlayer.team_tag));
				    }
			    }
		    }
		    if (!m_itemList.Contains(teamItem))
		    {
			    m_itemList.Add(teamItem);
		    }
		    // When the local player's row belongs to the first-ranked team, one win event is sent
		    // for a scene with 2 camps and another for 3; other camp counts send nothing.
		    if (tempSettlementNp.isPlayer && tempSettlementNp.TeamRank == eTeamSettlementRank.first&&tempSettlementNp.netPlayer.ID == CoreDataManager.instance.CurrentPlayer.ID)
		    {
			    //队伍数(2支,3支)
			    if (CoreStaticData.GetInstance().sceneDic[CoreDataManager.instance.EnterGameInfo.scene_config_id].camp_count == 2)
				    DataStatisticsManager.GetInstance().FirstFormTwoTeamGame(CoreDataManager.instance.EnterGameInfo.SceneID);
			    if (CoreStaticData.GetInstance().sceneDic[CoreDataManager.instance.EnterGameInfo.scene_config_id].camp_count == 3)
				    DataStatisticsManager.GetInstance().FirstFormThreeTeamGame(CoreDataManager.instance.EnterGameInfo.SceneID);
		    }
		    // For a new player whose guidance flag is not yet set, the team rank number, 1 for the
		    // top team, is sent as the first-game rank.
		    if (tempSettlementNp.isPlayer && tempSettlementNp.netPlayer.ID == CoreDataManager.instance.CurrentPlayer.ID &&
		        CoreDataManager.instance.isNewPlayer && !PlayerUmengData.GetInstance().IsExitUmengGuidance())
			    DataStatisticsManager.GetInstance().FirstGameRank((int)tempSettlementNp.TeamRank, monster.eMatchType.match_type_team);
	    }
    }
    //集合两个阵营里的玩家
    public List<SettlementNetPLAYER> GetAllNetPlayer(List<SettlementTeamInfo> info)
    {
	    // Example: teams in order A (2 players), B (none), C (1 player) give rows hA, A1, A2, hC,
	    // C1 with ranks 1, 1, 1, 3, 3, and B gets no row.
	    List<SettlementNetPLAYER> list = new List<SettlementNetPLAYER>();
	    // teamRank counts teams in list position order starting at 1 and is cast to
	    // eTeamSettlementRank, so the highest-scoring team after TeamSort gets the value 1. It
	    // increments even for an empty team, which gets no header, so the next team's rank number
	    // is not reduced.
	    int teamRank = 1;
	    for (int i = 0; i < info.Count; i++)
	    {
		    
		    if (info[i].players.Count > 0)
		    {
			    // The header reuses the team's first player entry only so it carries the team tag
			    // for score and sprite lookups.
			    list.Add(new SettlementNetPLAYER() {netPlayer = info[i].players[0].netPlayer, isPlayer = false, TeamRank=(eTeamSettlementRank)teamRank });
		    }

		    // Player rows are added after their header and carry the team's rank too. The flat
		    // list is therefore header, players, header, players, and the warp content indexes
		    // into it directly.
		    info[i].players.ForEach(p => p.TeamRank = (eTeamSettlementRank)teamRank);
		    list.AddRange(info[i].players);
		    teamRank ++;

		}
	    return list;
    }
    //对队伍进行分数高低排序
    public List<SettlementTeamInfo> TeamSort(List<SettlementTeamInfo> teamInfoList)
    {
	    // Sorts in place into descending score and returns the same list. Each outer pass leaves
	    // the lowest score of indexes 0..i at i. Example [10, 30, 20]: i=2 swaps 20 with 10 giving
	    // [20, 30, 10], i=1 swaps 30 with 20 giving [30, 20, 10]. Equal scores are never swapped.
	    if (teamInfoList.Count>0)
	    {
		    for (int i = teamInfoList.Count-1; i >= 0; i--)
		    {
			    for (int k = i-1; k >= 0; k--)
			    {
				    if (teamInfoList[i].Score>teamInfoList[k].Score)
				    {
					    SettlementTeamInfo info = teamInfoList[i];
					    teamInfoList[i] = teamInfoList[k];
					    teamInfoList[k] = info;
				    }
			    }
		    }
	    }
	    return teamInfoList;
    }


    public List<SettlementTeamInfo> GetAllTeamInfo(List<monster.eTeamTag> list)
    {
	    // Clears and refills the teamInfoList field, so the returned list is the field itself and
	    // earlier results are replaced; each tag gets one entry in list order, even a team with no
	    // players.
	    teamInfoList.Clear();
	    for (int i = 0; i < list.Count; i++)
	    {
		    SettlementTeamInfo info = new SettlementTeamInfo();
		    info.teamTag = list[i];
		    info.Score = (int)GetTeamScore(info.teamTag);
		    // Players within a team are ordered by UIArithmeticManager.TeamSettlementSort and
		    // wrapped as player rows.
		    List<NetPLAYER> tempList =
			    UIArithmeticManager.GetInstance().TeamSettlementSort(CoreDataManager.instance.GetAllTeamPlayer(info.teamTag));
		    for (int j = 0; j < tempList.Count; j++)
		    {
			   info.players.Add(new SettlementNetPLAYER() {netPlayer = tempList[j], isPlayer = true});
		    }
		    teamInfoList.Add(info);
	    }
	    return teamInfoList;
    }


    /// <summary>
    /// Uses the first string when the current player's ID is in the given team's player list,
    /// otherwise the second; with an empty list the title text is not changed.
    /// </summary>
    public void SetWinTitle(monster.eTeamTag type)
    {
	    List<NetPLAYER> tempList = CoreDataManager.instance.GetAllTeamPlayer(type);
	    for (int i = 0; i < tempList.Count; i++)
	    {
		    if (CoreDataManager.instance.CurrentPlayer.ID == tempList[i].ID)
		    {
			    txt_winTitle.text = c_string_team_rankTitle + c_string_team_first;
			    break;
		    }
		    else
		    {
			    txt_winTitle.text = c_string_team_rankTitle + c_string_team_second;
		    }
	    }
    }

    /// <summary>
    /// Sum of cur_point over the team's players, 0 for a team with none; both header scores and
    /// player percentages use it.
    /// </summary>
    public long GetTeamScore(monster.eTeamTag tag)
    {
	    List<NetPLAYER> tempList = CoreDataManager.instance.GetAllTeamPlayer(tag);
	    long tempPoint = 0;
	    for (int i = 0; i < tempList.Count; i++)
	    {
		    tempPoint += tempList[i].cur_point;
	    }
	    return tempPoint;
    }

    /// <summary>
    /// Formats part/total with "0.0%", which multiplies by 100, e.g. 1 of 3 gives "33.3%"; if
    /// either value is zero or negative it returns "0.0%" without dividing.
    /// </summary>
    public string GetPercent(float part, float total)
    {
	    if (part > 0 && total > 0)
	    {
		    return (part / total).ToString("0.0%");
	    }
	    return "0.0%";
    }
    /// <summary>
    /// Despawns every single-table row recorded by InitSingleRank back to the UI pool and empties
    /// the record.
    /// </summary>
    public void DestroyItem(Transform content)
    {
	    for (int i = 0; i < m_singleSettlementItems.Count; i++)
	    {
		    ResourcesManager.GetInstance().DespawnObj(eResourcesType.UI,m_singleSettlementItems[i].transform);
	    }
	    m_singleSettlementItems.Clear();
    }
    //删除item到缓存池
    public void DestroyAllItem()
    {
	    // Both row kinds are returned to the pool, whichever table was shown.
	    this.DestroyItem(content);
	    DestroyTeamItems();
    }
    #region 按钮事件

    /// <summary>
    /// The answer callback is registered before the enter-game request is sent, so the reply
    /// reaches GameInfoPushOver; the loading window stays up until that callback hides it.
    /// </summary>
    public void ReplayGame()
    {
	    RegisterUIEvent();

		DataStatisticsManager.GetInstance().GuidancePlayerMisson(20);
		
		UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Loading);
	    CoreDataManager.instance.SendEnterGame(CoreDataManager.instance.EnterGameInfo.scene_config_id);
    }
    //跳转到游戏界面
    void RegisterUIEvent()
    {
	    // Binds the SERVER_ENTER_GAME_AWS message to GameInfoPushOver.
	    MessageHandlerManager.Instance.AddMsgCallBack((int)monster.ServerProtoID.SERVER_ENTER_GAME_AWS, GameInfoPushOver, true);
    }

    /// <summary>
    /// Runs when the enter-game answer arrives: shows the main game window, closes this window by
    /// its ID, hides the loading window and calls PlayBGMusic with 1002 if a SoundManager exists.
    /// </summary>
    public void GameInfoPushOver(ProtoBuf.IExtensible msg)
    {
		UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_MainGame);
		UICenterMasterManager.Instance.CloseWindow(ID);
		UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Loading);
	    if (SoundManager.instance != null)
	    {
		    SoundManager.instance.PlayBGMusic(1002);
	    }
    }

	public void BackMainMenu()
	{
		// The menu switch waits 0.1 seconds in a coroutine on this window, while the rank request,
		// statistics event and music call below run at once; GC.Collect forces a full garbage
		// collection.
		StartCoroutine(DelayToInvoke.DelayToInvokeDo(ShowMainMenu, 0.1f));
		if (HttpDataManager.IsInstance)
		{
			HttpDataManager.Instance.GetRankInfo();
		}
		DataStatisticsManager.GetInstance().GuidancePlayerMisson(21);
		SoundManager.instance.PlayBGMusic(1002);
		GC.Collect();
	}

    /// <summary>
    /// Hides and clears all windows before showing the main menu, clears the current map, then
    /// loads the "MainMenu" scene by name, which has to be in the build settings.
    /// </summary>
    public void ShowMainMenu()
    {
		UICenterMasterManager.Instance.HideAllShownWindow();
		UICenterMasterManager.Instance.ClearAllWindow();
		UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_MainMenu);
		MainGameManager.GetInstance().ClearCurrMap();
		SceneManager.LoadScene("MainMenu");
    }

	#endregion

	/// <summary>
	/// Fades the mask CanvasGroup from opaque to transparent over 0.3 seconds; alpha is set to 1
	/// both before and when the tween starts so the fade begins opaque.
	/// </summary>
	public void EnterAnimation(Action onComplete)
	{
		mask.alpha = 1; 
		mask.DOFade(0f, 0.3f).SetEase(Ease.Flash).OnStart(() =>
		{
			mask.alpha = 1;
		}).OnComplete(() =>
		{
			// The callback runs once; clearing the captured variable makes any later completion
			// call do nothing.
			if (onComplete != null)
			{
				onComplete();
				onComplete = null;
			}
		});


	}
	//退出
	public void QuitAnimation(Action onComplete)
	{

	}

	public void ResetAnimation()
	{

	}

	/// <summary>
	/// Ignores null and calls SetActive only when the object's own active flag differs from value.
	/// </summary>
	public void SetObj(GameObject obj, bool value)
	{
		if (obj != null)
		{
			if (obj.activeSelf != value)
			{
				obj.SetActive(value);
			}
		}

	}

	#endregion

	/// <summary>
	/// Team-table rows filled by InitSettlementitem, each recorded once, kept for DestroyTeamItems.
	/// </summary>
	private List<TeamSettlementItem> m_itemList = new List<TeamSettlementItem>();
	/// <summary>
	/// Calls ReplayGame after time seconds through MonoBehaviour.Invoke, which finds the method by
	/// its name string, so renaming ReplayGame stops this call without a compile error.
	/// </summary>
	public void InvokeReplay(float time)
	{
		
		Invoke("ReplayGame", time);
	}

	/// <summary>
	/// Despawns each recorded team row to the UI pool and empties the record.
	/// </summary>
	public void DestroyTeamItems()
	{
		for (int i = 0; i < m_itemList.Count; i++)
		{
			ResourcesManager.GetInstance().DespawnObj(eResourcesType.UI,m_itemList[i].transform);
		}
		m_itemList.Clear();
	}
}
