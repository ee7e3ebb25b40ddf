/*
 * Runs the in-match HUD: minimap markers drawn from a reusable pool, the single-player and team
 * ranking panels with their crowns and grade-condition rows, a queue of kill announcements, the
 * revive countdown, the held-item button, emoji and voice chat, and the time-over hand-off to the
 * settlement windows. InitWindowOnAwake finds the widgets by name and wires the buttons.
 * ShowWindow resets the view and collects the grade rows, so it must run before InitRank picks the
 * single or team layout and UpdateSort refreshes it. ShowKillInfo pushes titled kills into
 * m_killInfoData, and Update shows the head entry only while isShowKill is false. CheckMessg
 * removes that entry two seconds later. TimeOver leads through ShowTimeOverView and TimeOverAnim
 * to GameOver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UIFrameWork;
using monster;
using Spine.Unity;
using DG.Tweening;
using System;
using IxrilorCustom;

public class UIMainGame : UIBaseWindow, IWindowAnimation
{
    /// <summary>
    /// Canvas group set fully opaque and then faded to zero by EnterAnimation when the window
    /// opens.
    /// </summary>
    public CanvasGroup mask;
    [Space(10)]
    public Transform content;

    /// <summary>
    /// Slots 0 to 4 are the top-five rows and slot 5 is the current player's own row. ShowKillRank,
    /// ShowPointRank and InitFontColor index up to 5, so the list needs at least six entries.
    /// </summary>
    public List<GameRankItem> gameRankItem;

    [Space(10)]
    public Text txt_ms;
    [Space(10)]
    #region TopPanel
    public GameObject obj_ResurView;
    public RectTransform obj_OchouKillView;
    public GameObject obj_TimeOverView;
    public GameObject obj_SingleBattleView;
    public GameObject obj_TeamBattleView;

    [Space(10)]

    public Button btn_Resur;
    public Image img_Resur;

    public Button btn_Prop;
    public Image img_PropIcon;
    public Text txt_PropName;

    public Button btn_Chat;

    public Text txt_DoubleKill_Right;
    public Text txt_KillName_Right;
    public Image img_Face_Right;

    public Text txt_DoubleKill_Left;
    public Text txt_KillName_Left;
    public Text txt_DoubleKill_Left_02;
    public Image img_Face_Left;

    public Text txt_Time;
    public Text txt_ResurTime;

    public int TimeBase;
    public CoreStaticData itemDic;

    private Text c_txt_Single_Rank;
    private Text c_txt_Single_Name;
    private Text c_txt_Single_Point;
    private Text c_txt_GameTime;
    private Text c_txt_TimeOver;
    private Text c_txt_Resur;

    #endregion

    #region SpineAnimation
    public SkeletonAnimation m_killAnimation;
    public SkeletonAnimation m_overAnimation;
    #endregion
    #region Part02
    public List<Button> btns;
    public Text Text_PropDes;
    public Transform tran_prop;
    #endregion

    public RectTransform tran_mapPoints;
    public Image img_mapBg;
    /// <summary>
    /// Markers now on the map. Each is found again by a linear scan on its id, so one object id
    /// should map to at most one entry, which CreatePoint enforces.
    /// </summary>
    public List<MapItem> mapItemList = new List<MapItem>();
    /// <summary>
    /// Inactive markers waiting for reuse, each with id reset to -1. GetFromPool takes from the
    /// front and only loads a new prefab when this list is empty.
    /// </summary>
    public List<MapItem> mapItemPool = new List<MapItem>();
    /// <summary>
    /// Latest ranking from UpdatePlayerRank. GetRankById and GetIdByRank treat the index as the
    /// zero-based rank, so index 0 is first place.
    /// </summary>
    List<NetPLAYER> m_sortInfo = new List<NetPLAYER>();
    /// <summary>
    /// Overwritten by every TeamKing call with the players of the team being asked about.
    /// </summary>
    List<NetPLAYER> m_team = new List<NetPLAYER>();
    #region Team Model
    //团队赛分数
    private List<NetPLAYER> m_teamTopThree;
    #endregion


    /// <summary>
    /// The pulse offset runs between 0 and 0.3 and is added to a base scale of 1 in Update.
    /// m_propScaleTimeTar is the bound it is moving toward, and m_startScaleProp switches the pulse
    /// on.
    /// </summary>
    private float m_propScaleTime = 0f;
    private float m_propScaleTimeTar = 0f;
    public bool m_startScaleProp = false;
    //击杀视图相关
    public Animator killAnimator;
    public Text c_textDes;
    public Text txt_nameR;
    public Text txt_nameL;
    public Text text_killTitle;
    /// <summary>
    /// True while a kill banner is on screen. Update will not start the next queued banner until
    /// CheckMessg sets it back to false.
    /// </summary>
    private bool isShowKill = false;
    private List<NetPLAYER> m_tempKill;
    /// <summary>
    /// Queue of kill banners waiting to be shown. The head entry is the one on screen, and
    /// CheckMessg removes it after the banner closes.
    /// </summary>
    List<KillInfoData> m_killInfoData = new List<KillInfoData>();
    /// <summary>
    /// Time of the last rank refresh requested in LateUpdate, used to limit those requests to one
    /// every half second.
    /// </summary>
    private float rankUpdateTime = 0f;
    //chat
    public Button btn_smile;
    public Button btn_cry;
    public Button btn_bad;
    public Button btn_angry;

    public GameObject obj_chatView;

    //团队赛信息界面
    public Transform tran_teamBattleView;

    public Transform tran_teamContentPa;

    public RectTransform rect_teamCondition;
    public Text txt_condition;
    public Text txt_currPoint;

    public Transform tran_gradeView;

    /// <summary>
    /// Grade row picked in InitWindowOnAwake from the current player's season honor. It supplies
    /// the instruction texts in SetGradeCondition and is passed to every ShowConditionComplete
    /// check.
    /// </summary>
    private GRADE _currGradeData;

    public List<MainGameTeamItem> teamItemList = new List<MainGameTeamItem>();

    public List<MainGameTeamInfo> teamInfoList = new List<MainGameTeamInfo>();

    public List<GradeConditionItem> gradeConditionItem = new List<GradeConditionItem>();
    /// <summary>
    /// Stays true until a first-blood banner has been shown. After that, ShowKillInfo no longer
    /// sums every player's kills on each kill.
    /// </summary>
    bool first = true;
    private string c_string_condition_01;
    private string c_string_condition_02;
    private string c_string_currPoint;


    private string c_string_ate;
    private string c_string_streak_01;
    private string c_string_streak_02;
    #region 聊天
    /// <summary>
    /// 语音聊天UI
    /// </summary>
    public Transform tran_speakTips;

    /// <summary>
    /// 执行者语音提示
    /// </summary>
    public Transform tran_speakTips_self;

    public Text txt_voiceTips;
    public Text txt_voiceTips_self;
    public Text txt_speak_timeCD;

    public Image img_speakBtn;

    /// <summary>
    /// Seconds left on the voice cooldown. Talk sets it to 10 and VoiceTimeCD counts it down to
    /// exactly 0, and CanSpeak allows recording once it is at or below 0.
    /// </summary>
    public float speakCD = 0f;

    //语音播放
    private float m_speakTime = 0f;
    /// <summary>
    /// m_speakTime holds the seconds left before another player's voice notice hides, and
    /// NoticeOtherSpeak resets it to 5. m_inSpeak is true while TimeDownToHideSpeak is running, so
    /// a new notice extends the running countdown instead of starting a second one.
    /// </summary>
    private bool m_inSpeak;

    //语音CD
    private int m_lastTime;
    /// <summary>
    /// Whole-second values of speakCD, compared each frame so the cooldown label text changes only
    /// when the integer part changes.
    /// </summary>
    private int m_currTime;
    #endregion

    /// <summary>
    /// 获取小地图宽高信息
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    public void SetMapSize(float width, float height)
    {
        // Rebuilding the pool from every child under tran_mapPoints deactivates all markers,
        // including ones still listed as active, before that list is cleared. This way each size
        // change starts from an empty map.
        InitMapItemPool();
        mapItemList.Clear();

        // The map is drawn at 5% of world size. For example, a 400 by 200 world gives a 20 by 10
        // background, and the points parent is given the same size.
        float sizeX = width * 0.05f;
        float sizeY = height * 0.05f;

        img_mapBg.rectTransform.sizeDelta = new Vector2(sizeX, sizeY);
        tran_mapPoints.sizeDelta = img_mapBg.rectTransform.sizeDelta;

        // Half the drawn size, with y negated, so the map's corner sits at the fixed anchor. In
        // the 400 by 200 case the offset is (10, -5), and adding (60, -100) places both the
        // background and the points parent at (70, -105).
        float localX = width * 0.05f / 2f;
        float localY = height * 0.05f / -2f;

        float nativeX = 60;
        float nativeY = -100;

        Vector3 local = new Vector3(localX, localY, 0f);

        img_mapBg.transform.localScale = Vector3.one * 1.2f;
        img_mapBg.transform.localPosition = local + new Vector3(nativeX, nativeY, 0f);
        tran_mapPoints.transform.localPosition = img_mapBg.transform.localPosition;
    }

    /// <summary>
    /// 地图点坐标
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="point"></param>
    public void CreatePoint(ObjectBase obj, out MapItem point)
    {
        // The out value stays null when the id already has a marker or no marker could be
        // obtained, so callers must check it before use.
        point = null;

        //判断是否存在该节点
        if (IsExitMapPoint(obj.serialID))
            return;
        MapItem item = null;

        // A pooled or newly loaded marker is listed, shown and bound to the object. InitItem
        // receives the object itself, and later lookups go through the marker's id.
        if (GetFromPool(out item))
        {
            point = item;

            mapItemList.Add(item);

            item.gameObject.SetActive(true);
            item.InitItem(obj);
        }
        else
        {
            IxrilorCustom.Debug.Error("can not get mapitem!");
        }
    }

    /// <summary>
    /// 移除重复点
    /// </summary>
    /// <param name="id"></param>
    public void RemovePoint(long id)
    {
        // An unknown id does nothing. A found marker is returned to the pool, which hides it and
        // resets its id, and is then dropped from the active list.
        MapItem item = GetMapItemById(id);
        if (item != null)
        {
            AddToPool(item);
            mapItemList.Remove(item);
        }
    }

    public void ChangeMyEnemy(long currId, long newId)
    {
        // The previous target reverts to a red point and the new one gets the skull. Either id may
        // have no marker, and if both ids are the same the skull wins because it is set last.
        MapItem currItem = GetMapItemById(currId);
        if (currItem != null)
        {
            currItem.SetIcon(eMapPointType.point_red);
        }

        MapItem newItem = GetMapItemById(newId);
        if (newItem != null)
        {
            newItem.SetIcon(eMapPointType.skull);
        }
    }

    public void ChangeMapPointIcon(long id, eMapPointType type)
    {
        MapItem item = GetMapItemById(id);
        if (item != null)
        {
            // The current player's own marker is never restyled here.
            if (CoreDataManager.instance.IsCurrPlayer(id))
            {
                return;
            }

            // A marker for the player's current enemy only accepts the skull, so crown and king
            // icons from ranking refreshes cannot hide which player is the target.
            if (Singleton<MainGameManager>.GetInstance().IsMyEnemy(id) && type != eMapPointType.skull)
            {
                return;
            }

            item.SetIcon(type);
        }
    }
    /// <summary>
    /// 初始化地图点
    /// </summary>
    public void InitMapItemPool()
    {
        // Only children that carry a MapItem component are pooled. Other children under the points
        // parent are left alone.
        mapItemPool.Clear();

        for (int i = 0; i < tran_mapPoints.childCount; i++)
        {
            MapItem item = tran_mapPoints.GetChild(i).gameObject.GetComponent<MapItem>();
            if (item != null)
            {
                AddToPool(item);
            }
        }
    }

    void AddToPool(MapItem item)
    {
        mapItemPool.Add(item);
        // Resetting the id means a reused marker cannot match a stale id before InitItem binds it
        // again.
        item.id = -1;
        item.gameObject.SetActive(false);
    }

    /// <summary>
    /// 根据地图点id获取地图节点
    /// </summary>
    /// <param name="id"></param>
    MapItem GetMapItemById(long id)
    {
        // Returns the first marker whose id matches, or null when none does.
        foreach (var item in mapItemList)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 判断是否存在该点标志
    /// </summary>
    /// <param name="id"></param>
    bool IsExitMapPoint(long id)
    {
        foreach (var item in mapItemList)
        {
            if (item.id == id)
            {
                return true;
            }
        }
        return false;
    }


    bool GetFromPool(out MapItem item)
    {
        item = null;

        //从对象池获取对象
        if (mapItemPool.Count > 0)
        {
            // Reuse takes from the front of the pool, so markers come back out in the order they
            // were returned.
            item = mapItemPool[0];
            mapItemPool.RemoveAt(0);

            return true;
        }

        //生成
        try
        {
            // With the pool empty, a marker is loaded from Resources and parented under the points
            // layer. Any exception from loading or instantiating lands in the catch, and the
            // method reports false.
            GameObject obj = Resources.Load<GameObject>("Prefab/UI/Items/MapItem");
            item = (GameObject.Instantiate(obj) as GameObject).GetComponent<MapItem>();
            // Passing false keeps the prefab's local layout values instead of preserving its world
            // position under the new parent.
            item.transform.SetParent(tran_mapPoints, false);

            item.transform.localScale = Vector3.one;

            return true;
        }
        catch
        {
            IxrilorCustom.Debug.Error("can not load mapitem!");
        }
        return false;
    }

    /// <summary>
    /// 玩家击杀数量排序
    /// </summary>
    /// <param name="_battleInfo"></param>
    public void ShowKillRank(List<NetPLAYER> _battleInfo)
    {
        // All six slots are blanked first. If the current player is not in the list, the
        // own-player row stays empty.
        foreach (var rank in gameRankItem)
        {
            rank.rank.text = string.Empty;
            rank.NickName.text = string.Empty;
            rank.Score.text = string.Empty;
        }

        // Only the first five entries fill the top rows, but the loop runs over the whole list so
        // the current player's row is found at any rank.
        for (int i = 0; i < _battleInfo.Count; i++)
        {
            int storeRank = i;
            if (i < 5)
            {
                if (i < _battleInfo.Count)
                {
                    gameRankItem[i].rank.text = (i + 1).ToString();
                    gameRankItem[i].NickName.text = _battleInfo[i].name;
                    gameRankItem[i].Score.text = _battleInfo[i].kill_enemy.ToString();
                    gameRankItem[i].SetMedalActive(true);
                }
                else
                {
                    gameRankItem[i].rank.text = string.Empty;
                    gameRankItem[i].NickName.text = string.Empty;
                    gameRankItem[i].Score.text = string.Empty;
                    gameRankItem[i].SetMedalActive(false);
                }
            }
            if (CoreDataManager.instance.CurrentPlayer.ID == _battleInfo[i].ID)
            {
                // The top three show a medal instead of a number. For example, index 1 calls
                // SetMedal(2) with the rank label hidden, while index 7 hides the medal and shows
                // "8".
                if (i < 3)
                {
                    gameRankItem[5].rank.gameObject.SetActive(false);
                    gameRankItem[5].SetMedal(storeRank + 1);
                }
                else
                {
                    gameRankItem[5].rank.gameObject.SetActive(true);
                    gameRankItem[5].Medal.gameObject.SetActive(false);
                    gameRankItem[5].rank.text = (storeRank + 1).ToString();
                }

                gameRankItem[5].NickName.text = _battleInfo[i].name;
                gameRankItem[5].Score.text = _battleInfo[i].kill_enemy.ToString();
            }
        }
    }

    /// <summary>
    /// 玩家积分排序
    /// </summary>
    /// <param name="_battleInfo"></param>
    public void ShowPointRank(List<NetPLAYER> _battleInfo)
    {
        // Each field is written only when its text differs from the new value, so rows that did
        // not change are not rewritten on every refresh.
        for (int i = 0; i < _battleInfo.Count; i++)
        {
            int storeRank = i;
            if (i < 5)
            {
                if (i < _battleInfo.Count)
                {
                    if (gameRankItem[i].rank.text != (i + 1).ToString())
                    {
                        gameRankItem[i].rank.text = (i + 1).ToString();
                    }
                    if (gameRankItem[i].NickName.text != _battleInfo[i].name)
                    {
                        gameRankItem[i].NickName.text = _battleInfo[i].name;
                    }
                    if (gameRankItem[i].Score.text != _battleInfo[i].cur_point.ToString())
                    {
                        gameRankItem[i].Score.text = _battleInfo[i].cur_point.ToString();
                    }
                    gameRankItem[i].SetMedalActive(true);
                }
                else
                {
                    gameRankItem[i].rank.text = string.Empty;
                    gameRankItem[i].NickName.text = string.Empty;
                    gameRankItem[i].Score.text = string.Empty;
                }
            }
            if (CoreDataManager.instance.CurrentPlayer.ID == _battleInfo[i].ID)
            {
                if (i < 3)
                {
                    gameRankItem[5].rank.gameObject.SetActive(false);
                    gameRankItem[5].SetMedal(storeRank + 1);
                }
                else
                {
                    gameRankItem[5].rank.gameObject.SetActive(true);
                    gameRankItem[5].Medal.gameObject.SetActive(false);
                    if (gameRankItem[5].rank.text != (storeRank + 1).ToString())
                    {
                        gameRankItem[5].rank.text = (storeRank + 1).ToString();
                    }
                }

                if (gameRankItem[5].NickName.text != _battleInfo[i].name)
                {
                    gameRankItem[5].NickName.text = _battleInfo[i].name;
                }

                if (gameRankItem[5].Score.text != _battleInfo[i].cur_point.ToString())
                {
                    gameRankItem[5].Score.text = _battleInfo[i].cur_point.ToString();
                }

                // Grade rows are checked against the current player's one-based rank for the
                // one-star and subtract-star rows, and against cur_point_max for the two-star row.
                ShowConditionComplete(eGradeCondition.melee_one_star_condition, storeRank + 1, _currGradeData);
                ShowConditionComplete(eGradeCondition.melee_two_star_condition, (int)_battleInfo[i].cur_point_max, _currGradeData);
                ShowConditionComplete(eGradeCondition.melee_subtract_star_condition, storeRank + 1, _currGradeData);
            }
        }
    }

    /// <summary>
    /// 初始化单人排行
    /// </summary>
    public void InitSingleRank(eWinCondition type)
    {
        // The single layout replaces the team layout. The ranking is filled only once
        // CoreDataManager exists, because UpdatePlayerRank reads all players from it.
        SetObjActive(obj_SingleBattleView, true);
        SetObjActive(obj_TeamBattleView, false);
        if (CoreDataManager.IsInstanced)
        {
            UpdatePlayerRank(type);
        }
    }

    //根据玩家ID获取排名
    int GetRankById(long playerId)
    {
        // Returns the zero-based position in the last ranking, or -1 when the player is not in it.
        int currIndex = 0;

        foreach (var item in m_sortInfo)
        {
            if (playerId == item.ID)
            {
                return currIndex;
            }
            currIndex++;
        }
        return -1;
    }

    //根据排名获取玩家ID
    long GetIdByRank(int rank, eWinCondition condition)
    {
        // Returns -1 both when the rank is beyond the list and when the player at that rank has no
        // kills or no points under the matching condition. This keeps a player with zero score
        // from getting a crown. Other conditions skip the zero check.
        int currIndex = 0;

        foreach (var item in m_sortInfo)
        {
            if (rank == currIndex)
            {
                //击杀0就直接返回-1


                if (condition == eWinCondition.SingleKillCount)
                {
                    if (item.kill_enemy == 0)
                        return -1;

                }
                else if (condition == eWinCondition.SinglePoint)
                {
                    if (item.cur_point == 0)
                        return -1;
                }

                return item.ID;
            }
            currIndex++;
        }

        return -1;
    }

    public void ResetAllPlayerPoint()
    {
        // Only other players' markers are reset, so crowns from the previous refresh are cleared
        // before new ones are placed.
        foreach (MapItem item in mapItemList)
        {
            if (item.objData.objType == eObjType.OtherRole)
            {
                item.ResetPoint();
            }
        }
    }
    //显示个人赛王
    public void ShowSingleKing(eWinCondition type)
    {
        // For example, with a ranking of A with 5 kills, B with 0 and C with 0, only A gets the
        // first-place icon. B and C come back as -1 from GetIdByRank and keep plain markers.
        ResetAllPlayerPoint();
        //标识王冠
        if (GetIdByRank(0, type) != -1)
        {
            ChangeMapPointIcon(GetIdByRank(0, type), eMapPointType.rank_1);
        }
        if (GetIdByRank(1, type) != -1)
        {
            ChangeMapPointIcon(GetIdByRank(1, type), eMapPointType.rank_2);
        }
        if (GetIdByRank(2, type) != -1)
        {
            ChangeMapPointIcon(GetIdByRank(2, type), eMapPointType.rank_3);
        }
    }

    //显示队伍王冠
    public void ShowTeamKing(eWinCondition type)
    {
        ResetAllPlayerPoint();

        // Team tags are cast to color tags by value. Only red, blue and yellow teams get a king
        // icon, and other colors are skipped even when they have a leader.
        foreach (eTeamTag item in Singleton<MainGameManager>.GetInstance().teamList)
        {
            eTeamColorTag colorType = (eTeamColorTag)item;
            NetPLAYER king = TeamKing(type, item);
            if (king != null)
            {
                if (colorType == eTeamColorTag.red_team_tag)
                {
                    ChangeMapPointIcon(king.ID, eMapPointType.king_red);
                }
                else if (colorType == eTeamColorTag.blue_team_tag)
                {
                    ChangeMapPointIcon(king.ID, eMapPointType.king_blue);
                }
                else if (colorType == eTeamColorTag.yellow_team_tag)
                {
                    ChangeMapPointIcon(king.ID, eMapPointType.king_yellow);
                }
            }
        }
    }

    public NetPLAYER TeamKing(eWinCondition condition, eTeamTag tag)
    {
        // Scans the team for the highest kill count or point total, depending on the condition.
        m_team = CoreDataManager.instance.GetAllTeamPlayer(tag);

        // Starting at 0 with a strict greater-than means a team where everyone has 0 returns null.
        // Ties keep the earliest player in list order: kills of 0, 3, 3 choose the second player.
        long point = 0;
        long playerId = 0;

        if (condition == eWinCondition.TeamKillCount)
        {
            foreach (NetPLAYER item in m_team)
            {
                if (item.kill_enemy > point)
                {
                    point = item.kill_enemy;
                    playerId = item.ID;
                }
            }
        }
        else if (condition == eWinCondition.TeamPoint)
        {
            foreach (NetPLAYER item in m_team)
            {
                if (item.cur_point > point)
                {
                    point = item.cur_point;
                    playerId = item.ID;
                }
            }
        }
        else
        {
            IxrilorCustom.Debug.Error("can not find eWinCondition is : " + condition);
        }

        // A playerId of 0 is the "nobody found" value. It also covers unsupported conditions,
        // which only log an error.
        if (playerId == 0)
        {
            return null;
        }

        NetPLAYER player;
        if (CoreDataManager.instance.GetNetPlayer(playerId, out player))
        {
            return player;
        }

        return null;
    }

    /// <summary>
    /// 玩家实时得分排行
    /// </summary>
    /// <param name="player"></param>
    public void UpdatePlayerRank(eWinCondition type)
    {
        if (CoreDataManager.IsInstanced)
        {
            // The ranking is rebuilt from all players on every call. Then the kill or point panel
            // is filled and the top-three crowns are reassigned.
            m_sortInfo = Singleton<UIArithmeticManager>.GetInstance().SortByWinCondition(type, CoreDataManager.instance.GetAllPlayers());

            if (type == eWinCondition.SingleKillCount)
            {
                ShowKillRank(m_sortInfo);
            }
            else if (type == eWinCondition.SinglePoint)
            {
                ShowPointRank(m_sortInfo);
            }
            ShowSingleKing(type);
        }
    }
    //时间结束
    public void TimeOver()
    {
        // When the match is no longer running, the other overlays are reset first so the time-over
        // view shows on a clean screen.
        if (!Singleton<MainGameManager>.GetInstance().IsGameStart)
        {
            InitView();
        }
        ShowTimeOverView();

        SoundManager.instance.PlaySound(2001);
    }

    public void ShowTimeOverView()
    {
        // Acts only when the view exists and is hidden, so repeated calls do not restart the
        // animation. Without m_overAnimation the view is shown but TimeOverAnim is never scheduled
        // from here.
        if (obj_TimeOverView != null && obj_TimeOverView.activeSelf == false)
        {
            obj_TimeOverView.SetActive(true);

            if (m_overAnimation != null)
            {
                SoundManager.instance.PlaySound(2043);
                m_overAnimation.state.SetAnimation(1, "shijianjieshu", false);
                // Two seconds after the animation starts, TimeOverAnim hides the view and moves on
                // to GameOver.
                StartCoroutine(DelayToInvoke.DelayToInvokeDo(TimeOverAnim, 2f));
            }
        }
    }

    public void TimeOverAnim()
    {
        if (obj_TimeOverView != null)
        {
            if (SoundManager.instance != null)
            {
                SoundManager.instance.PlaySound(2003);
            }
            obj_TimeOverView.SetActive(false);
        }
        GameOver();
    }

    public void SetTimes(int time)
    {
        // Splits seconds into zero-padded minutes and seconds. For example, 125 gives 2 and 5 and
        // shows "02:05".
        int minute = time / 60;
        int second = time % 60;
        
        GameTimes(string.Format("{0:D2}:{1:D2}",minute,second));
    }

    /// <summary>
    /// 设置游戏时间
    /// </summary>
    /// <param name="_time"></param>
    public void GameTimes(string _time)
    {
        txt_Time.text = _time.ToString();
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    public void UseProp()
    {
        // Items can only be used while the match is running and the player has a role.
        if (Singleton<MainGameManager>.GetInstance().CurrRole != null && Singleton<MainGameManager>.GetInstance().IsGameStart == true)
        {
            Singleton<MainGameManager>.GetInstance().CurrRole.UseCurrProp();
        }
        else
        {
            IxrilorCustom.Debug.Info("canot use prop , currRole is null or game is not start");
        }
    }

    //初始化增幅参数
    void InitPropScale()
    {
        // Starting the target at 0.3 matches the upper bound that Update turns back at, so a new
        // pulse first grows toward 1.3.
        m_propScaleTime = 0f;
        m_propScaleTimeTar = 0.3f;
        m_startScaleProp = false;

        img_PropIcon.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 增幅道具
    /// </summary>
    void ChangePropScale(float scale)
    {
        img_PropIcon.transform.localScale = new Vector3(scale, scale, scale);
    }


    /// <summary>
    /// 开始增幅
    /// </summary>
    public void StartPropScale()
    {
        // Only sets the flag. The scaling itself happens in Update, and only while the match is
        // running.
        m_startScaleProp = true;
    }

    /// <summary>
    /// 停止增幅
    /// </summary>
    public void StopChangePropScale()
    {
        // The icon snaps back to normal size, but the pulse offset is kept, so the next pulse
        // resumes from where this one stopped.
        m_startScaleProp = false;
        img_PropIcon.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 清除图标
    /// </summary>
    public void ClearPropIcon()
    {
        // tran_prop and img_PropIcon are both found on the same button in InitWindowOnAwake, so
        // this hides the whole item button. The sprite itself is left in place.
        tran_prop.gameObject.SetActive(false);
        txt_PropName.text = string.Empty;
        Text_PropDes.text = string.Empty;
    }

    /// <summary>
    /// 设置图标
    /// </summary>
    /// <param name="_id"></param>
    public void SetPropIcon(int _id)
    {
        tran_prop.gameObject.SetActive(true);
        // All three lookups read the same item row by id, so the icon, name and description always
        // describe one item.
        img_PropIcon.sprite = SpriteByID(_id);
        txt_PropName.text = PropNameByID(_id);
        Text_PropDes.text = PropDesById(_id);
    }

    public Sprite SpriteByID(int _id)
    {
        // Item row, then its icon key into the resource table, then the resource name, then the
        // loaded sprite.
        return Singleton<ResourcesManager>.GetInstance().GetSprite(Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().itemDic[_id].ItemIcon].resource);
    }

    public string PropNameByID(int _id)
    {
        return Singleton<CoreStaticData>.GetInstance().GetText(Singleton<CoreStaticData>.GetInstance().itemDic[_id].ItemName);
    }

    string PropDesById(int id)
    {
        return Singleton<CoreStaticData>.GetInstance().GetText(Singleton<CoreStaticData>.GetInstance().itemDic[id].ItemDesc);
    }

    #region IWindowAnimation implementation

    public void EnterAnimation(Action onComplete)
    {
        // The mask starts opaque and fades out over 0.3 seconds. The callback is cleared after its
        // first call, so it runs at most once per fade.
        mask.alpha = 1;
        mask.DOFade(0, 0.3f).SetEase(Ease.Flash).OnComplete(() =>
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

    #endregion

    #region ResurView

    public void HideResurView()
    {
        // Sends a revive request for the current player and hides the panel. Both the revive
        // button and auto-enter mode reach this.
        Singleton<DataStatisticsManager>.GetInstance().GuidancePlayerMisson(18);
        if (CoreDataManager.IsInstanced)
        {
            CoreDataManager.instance.SendPlayerRelive(CoreDataManager.instance.CurrentPlayer.ID);
        }
        obj_ResurView.SetActive(false);
    }

    public void ShowResurView(int _time)
    {
        // The countdown is started before the panel is shown, so the button is already greyed and
        // blocked on the first visible frame.
        WaitingResur(_time);
        obj_ResurView.SetActive(true);
        txt_ResurTime.gameObject.SetActive(true);
    }

    public void WaitingResur(int _time)
    {
        // Greying the button and turning off raycasts blocks clicks until CanBeResur restores
        // both.
        img_Resur.material = Singleton<CoreStaticData>.GetInstance().btnGrey;
        img_Resur.raycastTarget = false;
        StartCoroutine(ResurTime(_time));
    }

    /// <summary>
    /// 可以复活
    /// </summary>
    public void CanBeResur()
    {
        // Restores the button. In auto-enter mode it revives at once without waiting for a click.
        txt_ResurTime.gameObject.SetActive(false);
        img_Resur.material = null;
        img_Resur.raycastTarget = true;

        if (AppInit.instance.isAutoEnterGame)
        {
            HideResurView();
        }
    }

    public IEnumerator ResurTime(int _time)
    {
        // The label shows the integer part plus one, so 4.2 seconds left shows 5 and 0.3 shows 1.
        // Unscaled time keeps the countdown running even when the time scale is 0.
        int _seconds = 0;
        float _tempTime = _time;
        while (_tempTime > 0)
        {
            _seconds = (int)_tempTime + 1;
            txt_ResurTime.text = _seconds.ToString();
            _tempTime -= Time.unscaledDeltaTime;
            yield return 0;
        }
        yield return 0;
        CanBeResur();
    }
    #endregion

    //根据IDS   显示击杀信息
    public void ShowKillInfo(int killer, int beKilled)
    {
        //获取两个玩家的ID
        NetPLAYER killPlayer;
        // Both ids must resolve to known players. Otherwise the error is logged and nothing is
        // queued or shown.
        if (CoreDataManager.instance.GetNetPlayer(killer, out killPlayer))
        {

        }
        else
        {
            IxrilorCustom.Debug.Error("Playerid not find...." + killer + "or" + beKilled);
            return;
        }
        NetPLAYER killedPlayer;
        if (CoreDataManager.instance.GetNetPlayer(beKilled, out killedPlayer))
        {

        }
        else
        {
            IxrilorCustom.Debug.Error("Playerid not find...." + killer + "or" + beKilled);
            return;
        }

        // Sums kill_enemy across every player. A total of 0 means no kill is on record yet, so
        // this kill is announced as first blood.
        long killCount = 0;//计算杀死个数
        // The sum is only taken while first is still true. After first blood, every kill goes
        // straight to CheckKillAnim.
        if (first && CoreDataManager.instance.GetAllPlayers().Count > 0)
        {
            for (int i = 0; i < CoreDataManager.instance.GetAllPlayers().Count; i++)
            {
                killCount += CoreDataManager.instance.GetAllPlayers()[i].kill_enemy;
            }

            if (killCount + 1 == 1)
            {
                // First blood heads the queue, so CheckMessg drops it and not a kill queued behind it.
                m_killInfoData.Insert(0, new KillInfoData(killPlayer, killedPlayer, eKillTitleType.firstBlood));
                // The first-blood banner is shown immediately instead of waiting for Update. This
                // sets isShowKill, so queued entries wait behind it.
                ShowKillAnim(killPlayer, killedPlayer, eKillTitleType.firstBlood);
                first = false;
                // First blood is shown at once, so it cannot also count as a shutdown or a streak
                // title.
                return;
            }

        }

        // Any kill that is not first blood may queue a shutdown or a streak title, or nothing at
        // all.
        CheckKillAnim(killPlayer, killedPlayer);

    }



    public void CheckKillAnim(NetPLAYER killer, NetPLAYER killed)
    {
        // A shutdown takes priority. When it applies, the method returns before checking streaks,
        // so one kill queues at most one title.
        if (Singleton<MainGameManager>.GetInstance().currWinCondition == eWinCondition.SingleKillCount
            || Singleton<MainGameManager>.GetInstance().currWinCondition == eWinCondition.SinglePoint)
        {
            bool isShutDown = SingleShutdown(killed.ID, Singleton<MainGameManager>.GetInstance().currWinCondition);
            //如果这个人存在，那么就是个人终结
            if (isShutDown)
            {
                m_killInfoData.Add(new KillInfoData(killer, killed, eKillTitleType.shutdown));
                return;
            }
        }
        else if (Singleton<MainGameManager>.GetInstance().currWinCondition == eWinCondition.TeamKillCount
             || Singleton<MainGameManager>.GetInstance().currWinCondition == eWinCondition.TeamPoint)
        {
            bool isTeamShutDown = TeamShutdown(killed, Singleton<MainGameManager>.GetInstance().currWinCondition);
            if (isTeamShutDown == true)
            {
                m_killInfoData.Add(new KillInfoData(killer, killed, eKillTitleType.shutdown));
                return;
            }
        }


        // kill_streak + 1 counts this kill. Streaks of 2, 5 and 9 give rampage, irresistible and
        // invincible. Beyond 10, every multiple of 5 gives dominating: 14 becomes 15, but 11
        // becomes 12 and queues nothing.
        if (killer.kill_streak + 1 == 3)
        {
            m_killInfoData.Add(new KillInfoData(killer, killed, eKillTitleType.rampage));

        }
        else if (killer.kill_streak + 1 == 6)
        {
            m_killInfoData.Add(new KillInfoData(killer, killed, eKillTitleType.irresistible));
        }
        else if (killer.kill_streak + 1 == 10)
        {
            m_killInfoData.Add(new KillInfoData(killer, killed, eKillTitleType.invincible));
        }
        else if (killer.kill_streak + 1 > 10 && (killer.kill_streak + 1) % 5 == 0)
        {
            m_killInfoData.Add(new KillInfoData(killer, killed, eKillTitleType.dominating));
        }
    }

    //个人是否终结
    public bool SingleShutdown(long killed, eWinCondition type)
    {
        // True when the victim held first, second or third place in the last ranking. Players with
        // zero score never hold those places, because GetIdByRank returns -1 for them.
        bool isShutdown = false;
        for (int i = 0; i < 3; i++)
        {
            if (GetIdByRank(i, type) == killed)
            {
                isShutdown = true;
                break;
            }
        }
        return isShutdown;
    }

    //团队是否终结
    public bool TeamShutdown(NetPLAYER killed, eWinCondition type)
    {
        // Applies only to players still in the player table. True when the victim is the current
        // leader of their own team as TeamKing picks it, ties included. Each TeamKing call refills
        // m_team.
        bool isShutdown = false;
        if (CoreDataManager.instance.netPlayerDic.ContainsKey(killed.ID))
        {
            if (TeamKing(type, killed.team_tag) != null && TeamKing(type, killed.team_tag) != null)
            {
                if (killed.ID == TeamKing(type, killed.team_tag).ID || killed.ID == TeamKing(type, killed.team_tag).ID)
                {
                    isShutdown = true;
                }
                else
                {
                    isShutdown = false;
                }
            }
        }
        return isShutdown;
    }

    public void ShowKillAnimByType(NetPLAYER killer, NetPLAYER killed, eKillTitleType type)
    {
        // First blood and shutdown banners name both killer and victim. Streak banners name only
        // the killer with a streak count.
        if (type == eKillTitleType.firstBlood || type == eKillTitleType.shutdown)
        {
            ShowKillAnim(killer, killed, type);
        }
        else
        {
            ShowKillAnim(killer, type);
        }
    }

    //单人连杀  更新右侧
    public void ShowKillAnim(NetPLAYER killer, eKillTitleType killTitle)
    {
        // Shows the streak banner, title, sound and animation. CheckMessg runs two seconds later
        // to close it and remove the queue head.
        isShowKill = true;
        SetObjActive(obj_OchouKillView.gameObject, true);
        SetPlayerName(((eTeamColorTag)killer.team_tag), GetNameByID(killer.ID), killer.kill_streak);
        text_killTitle.text = KillTitle(killTitle);

        SoundManager.instance.PlaySound(KillSoundID(killTitle));
        PlayAniByType(killTitle);
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(CheckMessg, 2f));


    }

    public void ShowKillAnim(NetPLAYER killer, NetPLAYER killed, eKillTitleType killTitle)
    {
        // Same sequence as the streak banner, but the line names both players with the localized
        // linking word between them.
        isShowKill = true;
        SetObjActive(obj_OchouKillView.gameObject, true);
        SetPlayerName(((eTeamColorTag)killer.team_tag), ((eTeamColorTag)killed.team_tag), GetNameByID(killer.ID), GetNameByID(killed.ID));
        text_killTitle.text = KillTitle(killTitle);
        SoundManager.instance.PlaySound(KillSoundID(killTitle));
        PlayAniByType(killTitle);
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(CheckMessg, 2f));
    }

    public void CheckMessg()
    {
        obj_OchouKillView.gameObject.SetActive(false);
        SetObjActive(obj_OchouKillView.gameObject, false);
        // This drops the entry that was just shown, the head of the queue.
        RemoveKillListByIndex(0);
        // Cleared last, so Update can show the next queued entry on a following frame.
        isShowKill = false;
    }

    void RemoveKillListByIndex(int _index)
    {
        // An out-of-range index does nothing, for example when InitView has already emptied the
        // queue while a banner was still timing out.
        if (m_killInfoData.Count > _index)
        {
            m_killInfoData.RemoveAt(_index);
        }
    }

    public void PlayAniByType(eKillTitleType type)
    {
        // Three animator states serve the six titles. A type not listed here leaves the animator
        // as it was.
        if (type == eKillTitleType.firstBlood || type == eKillTitleType.shutdown || type == eKillTitleType.rampage)
        {
            killAnimator.Play("Base Layer.kill1");
        }
        else if (type == eKillTitleType.irresistible)
        {
            killAnimator.Play("Base Layer.kill2");
        }
        else if (type == eKillTitleType.invincible || type == eKillTitleType.dominating)
        {
            killAnimator.Play("Base Layer.zhongjie");
        }
    }

    public int KillSoundID(eKillTitleType type)
    {
        // Starts from the shared default id. Only first blood, rampage and irresistible get their
        // own sounds, and every other title uses the default.
        int id = 2006;
        if (type == eKillTitleType.firstBlood)
        {
            id = 2005;
        }
        else if (type == eKillTitleType.shutdown)
        {
            id = 2006; //终结
        }
        else if (type == eKillTitleType.rampage)
        {
            id = 2002;
        }
        else if (type == eKillTitleType.irresistible)
        {
            id = 2046;
        }
        else if (type == eKillTitleType.invincible || type == eKillTitleType.dominating)
        {
            id = 2006; //终结
        }
        else
        {
            id = 2006;
        }
        return id;
    }

    //获取击杀类型
    public string KillTitle(eKillTitleType type)
    {
        // Each title maps to a localized text id. Any other value falls back to the same id as
        // rampage.
        string text = string.Empty;

        switch (type)
        {
            case eKillTitleType.firstBlood:
                if (text != Singleton<CoreStaticData>.GetInstance().GetText(806))
                {
                    text = Singleton<CoreStaticData>.GetInstance().GetText(806);
                }
                break;
            case eKillTitleType.rampage:
                if (text != Singleton<CoreStaticData>.GetInstance().GetText(807))
                {
                    text = Singleton<CoreStaticData>.GetInstance().GetText(807);
                }
                break;
            case eKillTitleType.irresistible:
                if (text != Singleton<CoreStaticData>.GetInstance().GetText(808))
                {
                    text = Singleton<CoreStaticData>.GetInstance().GetText(808);
                }
                break;
            case eKillTitleType.invincible:
                if (text != Singleton<CoreStaticData>.GetInstance().GetText(809))
                {
                    text = Singleton<CoreStaticData>.GetInstance().GetText(809);
                }
                break;
            case eKillTitleType.dominating:
                if (text != Singleton<CoreStaticData>.GetInstance().GetText(810))
                {
                    text = Singleton<CoreStaticData>.GetInstance().GetText(810);
                }
                break;
            case eKillTitleType.shutdown:
                if (text != Singleton<CoreStaticData>.GetInstance().GetText(804))
                {
                    text = Singleton<CoreStaticData>.GetInstance().GetText(804);
                }
                break;
            default:
                if (text != Singleton<CoreStaticData>.GetInstance().GetText(807))
                {
                    text = Singleton<CoreStaticData>.GetInstance().GetText(807);
                }
                break;
        }
        return text;
    }

    private string GetColor(eTeamColorTag colorType, string name)
    {
        // Wraps the name in a rich-text color tag for the team. Unlisted colors, such as purple,
        // get white.
        switch (colorType)
        {
            case eTeamColorTag.red_team_tag:
                return "<color=#D0491CFF>" + name + "</color>";
            case eTeamColorTag.green_team_tag:
                return "<color=#12D22EFF>" + name + "</color>";
            case eTeamColorTag.blue_team_tag:
                return "<color=#24E3FFFF>" + name + "</color>";
            case eTeamColorTag.yellow_team_tag:
                return "<color=#FFE896FF>" + name + "</color>";
            default:
                return "<color=#FFFFFFFF>" + name + "</color>";
        }
    }

    /// <summary>
    /// 设置字体颜色
    /// </summary>
    /// <param name="text"></param>
    /// <param name="type"></param>
    public void SetTextColor(Text text, eTeamColorTag type)
    {
        // The color is only written when it differs. Green, purple and any other tag leave the
        // text color unchanged.
        switch (type)
        {
            case eTeamColorTag.blue_team_tag:
                if (text.color != (Color)new Color32(150, 211, 255, 255))
                {
                    text.color = new Color32(150, 211, 255, 255);
                }
                break;
            case eTeamColorTag.red_team_tag:
                if (text.color != (Color)new Color32(255, 150, 169, 255))
                {
                    text.color = new Color32(255, 150, 169, 255);
                }
                break;
            case eTeamColorTag.yellow_team_tag:
                if (text.color != (Color)new Color32(255, 232, 150, 255))
                {
                    text.color = new Color32(255, 232, 150, 255);
                }
                break;
            default:
                break;
        }
    }

    //单人、组队一句话
    public void SetPlayerName(eTeamColorTag killerColor, string _name, long Count)
    {
        // Streak line: name, first localized fragment, count and second fragment, separated by
        // runs of spaces.
        c_textDes.text = _name + "  " + c_string_streak_01 + "  " + Count + "   " + c_string_streak_02;

    }

    public void SetPlayerName(eTeamColorTag killerColor, eTeamColorTag killedColor, string _nameL, string _nameR)
    {
        c_textDes.text = _nameL + "  " + c_string_ate + "  " + _nameR;
    }

    public string GetNameByID(long _id)
    {
        NetPLAYER info;
        // An unknown id gives an empty name instead of failing, so banners still show with the
        // name blank.
        if (CoreDataManager.instance.GetNetPlayer(_id, out info))
        {
            return info.name;
        }
        return string.Empty;
    }

    private void Update()
    {
        // Everything in this loop, including the banner queue and voice playback, pauses while the
        // match is not running.
        if (Singleton<MainGameManager>.GetInstance().IsGameStart)
        {
            if (!isShowKill)
            {
                // The head entry is shown but not removed. Removal waits for CheckMessg two
                // seconds later, which keeps the queue to one banner at a time.
                if (m_killInfoData.Count > 0)
                {
                    ShowKillAnimByType(m_killInfoData[0].killer, m_killInfoData[0].killed, m_killInfoData[0].killTitle);
                }
            }

            //延迟数值刷新

            txt_ms.text = string.Format("{0} ms", CoreDataManager.instance.GetPing().ToString());

            //道具放大缩小点动
            if (m_startScaleProp)
            {
                // The scale is 1 plus the offset, so the icon pulses between 1.0 and about 1.3. At
                // 0.5 per second, one half of the pulse takes about 0.6 seconds.
                ChangePropScale(m_propScaleTime + 1);
                // The direction flips once the offset reaches a bound, so it can pass 0.3 or drop
                // below 0 by one frame's step before turning back.
                if (m_propScaleTime >= 0.3f)
                {
                    m_propScaleTimeTar = 0f;

                }
                else if (m_propScaleTime <= 0f)
                {
                    m_propScaleTimeTar = 0.3f;
                }

                if (m_propScaleTimeTar > m_propScaleTime)
                {
                    m_propScaleTime += Time.deltaTime * 0.5f;
                }
                else
                {
                    m_propScaleTime -= Time.deltaTime * 0.5f;
                }
            }

            #region 语音
            // A queued voice clip starts only when nothing is playing. TimeDownToHideSpeak clears
            // the playing flag when its notice times out.
            if (Singleton<MessageEventRegister>.GetInstance().playerVoiceList.Count > 0)
            {
                if (!Singleton<SpeakManager>.GetInstance().isInVoicePlaying)
                {
                    Singleton<MessageEventRegister>.GetInstance().PlayVoiceList();
                }
            }
            #endregion
        }
    }

    private void LateUpdate()
    {
        // Rank refreshes are limited to one every 0.5 seconds and are only requested for the two
        // point modes. Kill-count rankings are refreshed through other calls.
        if (Singleton<MainGameManager>.GetInstance().IsGameStart && Time.time - rankUpdateTime > 0.5f)
        {
            if (Singleton<MainGameManager>.GetInstance().IsWinConditionType(eWinCondition.SinglePoint) )
            {
                Singleton<MainGameManager>.GetInstance().UpdateRank();
            }

            if ( Singleton<MainGameManager>.GetInstance().IsWinConditionType(eWinCondition.TeamPoint))
            {
                Singleton<MainGameManager>.GetInstance().UpdateRank();
            }

            rankUpdateTime = Time.time;
        }
    }

    #region ChatView

    public void ShowChatView()
    {
        // Toggles the emoji panel: a hidden panel opens and a visible one closes.
        if (obj_chatView != null && obj_chatView.activeSelf == false)
        {

            obj_chatView.SetActive(true);

        }
        else
        {
            obj_chatView.SetActive(false);
        }
    }

    public void HideChatView()
    {
        if (obj_chatView.activeSelf)
        {
            if (obj_chatView != null)
            {
                obj_chatView.SetActive(false);
            }
        }
    }

    public void SmileEvent_1()
    {
        SendChatImage(1);
    }

    public void CryEvent_2()
    {
        SendChatImage(2);
    }

    public void AngryEvent_3()
    {
        SendChatImage(3);
    }

    public void BadEvent_4()
    {
        SendChatImage(4);
    }

    private void SendChatImage(int id)
    {
        // The emoji ids 1 to 4 come from the four face buttons. They are only sent during a
        // running match, and the panel closes either way.
        if (Singleton<MainGameManager>.GetInstance().IsGameStart)
        {
            if (CoreDataManager.IsInstanced)
            {
                CoreDataManager.instance.SendPlayerGif(id);
            }
        }
        HideChatView();
    }
    #endregion
    #region TeamBattleInfo

    //显示团队视图
    public void ShowTeamBattleView(eWinCondition type)
    {
        // The team layout replaces the single layout before the team rows are built.
        SetObjActive(obj_SingleBattleView, false);
        SetObjActive(obj_TeamBattleView, true);
        InitTeam(type);
    }
    //初始化团队信息
    public void InitTeam(eWinCondition type)
    {
        // Rows are built first, then one info record per team, then the ranking fills the rows.
        // UpdateTeamRank relies on both lists having been built here.
        CreateTeamCount(Singleton<MainGameManager>.GetInstance().teamList.Count);
        CreateAllTeamInfo(Singleton<MainGameManager>.GetInstance().teamList);
        UpdateTeamRank(type);
        //胜利条件
        if (txt_condition != null)
        {
            // The win-condition line puts the target score between two localized fragments.
            txt_condition.text = c_string_condition_01 + Singleton<MainGameManager>.GetInstance().TeamTargetPoint.ToString() + c_string_condition_02;
        }
    }
    //团队赛 团队得分排序
    public void UpdateTeamRank(eWinCondition type)
    {
        // Team scores are recomputed into teamInfoList, and the sorted result is written into the
        // fixed rank rows. Team kings are then placed on the map.
        GetTeamInfo(Singleton<UIArithmeticManager>.GetInstance().SortByWinCondition(type, UpdateTeamScore(teamInfoList)));
        //显示王冠
        ShowTeamKing(type);
    }

    //获取团队排名信息
    public void GetTeamInfo(List<MainGameTeamInfo> info)
    {
        // Rows keep their rank labels and medals while the team shown in each row changes. info is
        // read at each row index, so it must have at least as many entries as there are rows.
        for (int i = 0; i < teamItemList.Count; i++)
        {
            teamItemList[i].SetBG(info[i].spr_teamColorBg);
            teamItemList[i].SetColor(info[i].spr_teamColor);
            teamItemList[i].SetScore(info[i].Point);
            teamItemList[i].SetFillValue(info[i].fillValue);

            //星级条件判断
            if (info[i].isMyTeam)
            {
                // The player's team's one-based row position feeds the team one-star and
                // subtract-star checks.
                ShowConditionComplete(eGradeCondition.team_one_star_condition, i + 1, _currGradeData);
                ShowConditionComplete(eGradeCondition.team_subtract_star_condition, i + 1, _currGradeData);
            }
        }
    }

    /// <summary>
    /// 团队名称、积分、积分比
    /// </summary>
    /// <param name="info"></param>
    public List<MainGameTeamInfo> UpdateTeamScore(List<MainGameTeamInfo> info)
    {
        // Each team's long score is cast to int. top starts at 0, so when every team has 0 points
        // all count as tied for the lead and get full bars, and GetFillValue is never asked to
        // divide by 0.
        int top = 0;
        for (int i = 0; i < info.Count; i++)
        {
            info[i].Point = (int)GetTeamScore(info[i].teamTag);
            top = Mathf.Max(top, info[i].Point);
        }
        for (int i = 0; i < info.Count; i++)
        {
            if (info[i].Point == top)
            {
                // The leading team, and any team tied with it, is given a full bar by definition.
                // Its score is the reference for all the other bars.
                info[i].fillValue = 1;
            }
            else
            {
                // Each other team's bar is sized against the leading score. For example, 30
                // points against 60 fills the bar to 0.5.
                info[i].fillValue = GetFillValue(info[i].Point, top);
            }
        }
        return info;
    }

    public void CreateTeamCount(int Count)
    {
        // Destroy is deferred until the end of the frame, so the loop below still sees the old
        // children at their indexes and removes all of them.
        teamItemList.Clear();

        if (tran_teamContentPa != null && tran_teamContentPa.transform.childCount > 0)
        {
            for (int j = 0; j < tran_teamContentPa.transform.childCount; j++)
            {
                GameObject go = tran_teamContentPa.transform.GetChild(j).gameObject;
                Destroy(go);
            }
        }


        for (int i = 0; i < Count; i++)
        {
            // One row per team, stacked 55 units apart: row index 2 sits at y -110. Only ranks 1
            // to 3 get a medal.
            var _obj = Instantiate(Resources.Load<GameObject>("Prefab/UI/Items/TeamInfoItem"));
            var _item = _obj.GetComponent<MainGameTeamItem>();

            _obj.transform.SetParent(tran_teamContentPa, false);
            // A prefab without the row component is parented but never added to teamItemList, so
            // the list can be shorter than Count.
            if (_item != null)
            {
                if (i + 1 < 4)
                {
                    _item.SetMedal(Singleton<UIArithmeticManager>.GetInstance().GetMedalByRank(i + 1));
                }
                _item.SetRank(i + 1);
                _item.Rect_View.anchoredPosition3D = new Vector3(0, -55 * i, 0);

                if (rect_teamCondition != null)
                {
                    rect_teamCondition.gameObject.SetActive(true);
                    // The condition panel is moved again for each row, so it ends under the last
                    // one. With three teams it lands at (-155, -200).
                    rect_teamCondition.anchoredPosition3D = new Vector3(-155, -90 + (i * -55));
                }

                teamItemList.Add(_item);
            }
        }
    }

    public void CreateAllTeamInfo(List<eTeamTag> list)
    {
        teamInfoList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            MainGameTeamInfo _info = new MainGameTeamInfo();
            _info.teamTag = list[i];

            // The team tag and the player's team_tag are compared as integers through the
            // color-tag cast, which marks the local player's team.
            eTeamColorTag colorType = (eTeamColorTag)_info.teamTag;

            if ((int)colorType == (int)CoreDataManager.instance.CurrentPlayer.team_tag)
            {
                _info.isMyTeam = true;
            }
            else
            {
                _info.isMyTeam = false;
            }

            _info.spr_teamColorBg = GetTeamColorBG(colorType);
            _info.spr_teamColor = GetTeamColor(colorType);

            teamInfoList.Add(_info);
        }
    }

    public float GetFillValue(float point, float top)
    {
        return point / top;
    }

    /// <summary>根据ID获取团队得分</summary>
    public long GetTeamScore(eTeamTag tag)
    {
        // Adds up cur_point for every member of the team.
        List<NetPLAYER> team = CoreDataManager.instance.GetAllTeamPlayer(tag);

        long currScore = 0;
        foreach (NetPLAYER item in team)
        {
            currScore += item.cur_point;

            // Side effect: when the current player is on this team, their point label and the team
            // two-star check are refreshed using cur_point_max. This happens on every team
            // refresh.
            if (item.ID == CoreDataManager.instance.CurrentPlayer.ID)
            {
                //showCurr Score
                txt_currPoint.text = c_string_currPoint + item.cur_point.ToString();
                ShowConditionComplete(eGradeCondition.team_two_star_condition, (int)item.cur_point_max, _currGradeData);
            }
        }
        return currScore;
    }

    public Sprite GetTeamColorBG(eTeamColorTag team_tag)
    {
        // Only red, blue and yellow have background sprites, keyed by suffixes 1 to 3. Other
        // colors return null.
        Sprite spr = null;
        switch (team_tag)
        {
            case eTeamColorTag.red_team_tag:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("teamdk" + 1);
                break;
            case eTeamColorTag.blue_team_tag:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("teamdk" + 2);
                break;
            case eTeamColorTag.green_team_tag:
                spr = null;
                break;
            case eTeamColorTag.yellow_team_tag:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("teamdk" + 3);
                break;
            case eTeamColorTag.purple_team_tag:
                spr = null;
                break;
            default:
                break;
        }

        return spr;
    }

    public Sprite GetTeamColor(eTeamColorTag team_tag)
    {
        // Same mapping as GetTeamColorBG with a different sprite prefix. Red, blue and yellow use
        // suffixes 1 to 3, and other colors return null.
        Sprite spr = null;
        switch (team_tag)
        {
            case eTeamColorTag.red_team_tag:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("teamjd" + 1);
                break;
            case eTeamColorTag.blue_team_tag:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("teamjd" + 2);
                break;
            case eTeamColorTag.green_team_tag:
                spr = null;
                break;
            case eTeamColorTag.yellow_team_tag:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("teamjd" + 3);
                break;
            case eTeamColorTag.purple_team_tag:
                spr = null;
                break;
            default:
                break;
        }

        return spr;
    }

    //获取并显示等级条件
    public void InitGradeCondition()
    {
        // Rebuilds the grade rows from the children of the grade view in child order. Slot 0 is
        // the one-star row, 1 the two-star row and 2 the subtract-star row.
        gradeConditionItem.Clear();
        GradeConditionItem item = null;

        if (tran_gradeView != null && tran_gradeView.childCount > 0)
        {
            for (int i = 0; i < tran_gradeView.childCount; i++)
            {
                item = tran_gradeView.GetChild(i).GetComponent<GradeConditionItem>();
                item.txt_condition.color = new Color(255f, 255f, 255f, 255f);
                item.txt_rewardCount.color = new Color(255f, 255f, 255f, 255f);
                gradeConditionItem.Add(item);
            }
        }
    }

    public void SetGradeCondition(eWinCondition type)
    {
        // Expects at least three grade rows. Slots 0 and 1 are always filled, and slot 2 is shown
        // only when the grade row has a non-zero subtract-star instruction id.
        if (type == eWinCondition.SingleKillCount || type == eWinCondition.SinglePoint)
        {
            gradeConditionItem[0].SetCondition(Singleton<CoreStaticData>.GetInstance().GetText(_currGradeData.melee_one_star_condition_instruction));
            gradeConditionItem[1].SetCondition(Singleton<CoreStaticData>.GetInstance().GetText(_currGradeData.melee_two_star_condition_instruction));
            if (_currGradeData.melee_subtract_star_conditon_instruction != 0)
            {
                gradeConditionItem[2].gameObject.SetActive(true);
                gradeConditionItem[2].SetCondition(Singleton<CoreStaticData>.GetInstance().GetText(_currGradeData.melee_subtract_star_conditon_instruction));
            }
            else
            {
                gradeConditionItem[2].gameObject.SetActive(false);
            }
        }
        else if (type == eWinCondition.TeamKillCount || type == eWinCondition.TeamPoint)
        {
            gradeConditionItem[0].SetCondition(Singleton<CoreStaticData>.GetInstance().GetText(_currGradeData.team_one_star_condition_instruction));
            gradeConditionItem[1].SetCondition(Singleton<CoreStaticData>.GetInstance().GetText(_currGradeData.team_two_star_condition_instruction));
            if (_currGradeData.team_subtract_star_conditon_instruction != 0)
            {
                gradeConditionItem[2].gameObject.SetActive(true);
                gradeConditionItem[2].SetCondition(Singleton<CoreStaticData>.GetInstance().GetText(_currGradeData.team_subtract_star_conditon_instruction));
            }
            else
            {
                gradeConditionItem[2].gameObject.SetActive(false);
            }
        }
    }

    public void ShowConditionComplete(eGradeCondition type, int param, GRADE data)
    {
        // Does nothing until InitGradeCondition has collected rows. Melee and team variants share
        // the same three slots, and both the condition text and the reward text go to the grade
        // manager.
        if (gradeConditionItem != null && gradeConditionItem.Count > 0)
        {
            switch (type)
            {
                case eGradeCondition.melee_one_star_condition:
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[0].txt_condition, data);
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[0].txt_rewardCount, data);
                    break;
                case eGradeCondition.melee_two_star_condition:
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[1].txt_condition, data);
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[1].txt_rewardCount, data);
                    break;
                case eGradeCondition.melee_subtract_star_condition:
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[2].txt_condition, data);
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[2].txt_rewardCount, data);
                    break;
                case eGradeCondition.team_one_star_condition:
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[0].txt_condition, data);
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[0].txt_rewardCount, data);
                    break;
                case eGradeCondition.team_two_star_condition:
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[1].txt_condition, data);
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[1].txt_rewardCount, data);
                    break;
                case eGradeCondition.team_subtract_star_condition:
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[2].txt_condition, data);
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[2].txt_rewardCount, data);
                    break;
                default:
                    break;
            }
        }
    }
    #endregion

    void RegisterUIEvent()
    {
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver()
    {
        // This window hides before both settlement windows open. In auto-enter mode a replay is
        // scheduled five seconds later if the settlement window is found.
        UICenterMasterManager.Instance.HideWindow(ID);
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_GradeSettlement);
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Settlement);
        if (AppInit.instance.isAutoEnterGame)
        {
            UISettlement settlement = UICenterMasterManager.Instance.GetGameWindowScript<UISettlement>(WindowID.WindowID_Settlement);
            if(settlement != null)
            {
                settlement.InvokeReplay(5f);
            }
        }
    }

    #region Public

    //刷新排名
    public void UpdateSort(eWinCondition type)
    {
        // Single and team modes refresh through separate paths, and other conditions refresh
        // nothing.
        if (type == eWinCondition.SingleKillCount || type == eWinCondition.SinglePoint)
        {
            UpdatePlayerRank(type);
        }

        if (type == eWinCondition.TeamPoint || type == eWinCondition.TeamKillCount)
        {
            UpdateTeamRank(type);
        }
    }
    //初始化排名数据
    public void InitRank(eWinCondition type)
    {
        // Grade texts are set before the layout. This needs the grade rows collected by ShowWindow
        // and the grade data from InitWindowOnAwake.
        SetGradeCondition(type);
        if (type == eWinCondition.SingleKillCount || type == eWinCondition.SinglePoint)
        {
            InitSingleRank(type);
        }

        if (type == eWinCondition.TeamPoint || type == eWinCondition.TeamKillCount)
        {
            ShowTeamBattleView(type);
        }
    }

    #endregion
    void SetObjActive(GameObject obj, bool value)
    {
        // Safe for a null object, and skips SetActive when the state already matches.
        if (obj != null)
        {
            if (obj.activeSelf != value)
            {
                obj.SetActive(value);
            }
        }
    }


    #region 聊天

    /// <summary>
    /// CD时间小于0
    /// </summary>
    public bool CanSpeak
    {
        get
        {
            if (speakCD <= 0)
            {
                return true;
            }
            return false;
        }
    }
    public void HideVoiceNotice()
    {
        // Setting speakCD to 0 also ends a running VoiceTimeCD loop on its next frame, and it
        // restores the speak button.
        tran_speakTips.gameObject.SetActive(false);
        tran_speakTips_self.gameObject.SetActive(false);
        txt_speak_timeCD.gameObject.SetActive(false);
        img_speakBtn.material = null;
        speakCD = 0;
    }

    public void NoticeSelfSpeak(int time)
    {
        if (!tran_speakTips_self.gameObject.activeSelf)
        {
            tran_speakTips_self.gameObject.SetActive(true);
        }
        // The localized self-speaking text is followed by the time in parentheses.
        txt_voiceTips_self.text = Singleton<CoreStaticData>.GetInstance().GetText(1624) + "(" + time + ")";
    }

    public void HideSelfSpeakNotice()
    {
        if (tran_speakTips_self.gameObject.activeSelf)
        {
            tran_speakTips_self.gameObject.SetActive(false);
        }
    }

    public void NoticeOtherSpeak(long id)
    {
        if (Singleton<MainGameManager>.GetInstance().IsGameStart)
        {
            if (!tran_speakTips.gameObject.activeSelf)
            {
                tran_speakTips.gameObject.SetActive(true);
            }
            NetPLAYER player;
            if (CoreDataManager.instance.GetNetPlayer(id, out player))
            {
                // The color tag opened by GetPlayerNameColor is closed right after the name, so
                // the localized suffix stays uncolored.
                txt_voiceTips.text = GetPlayerNameColor(player) + player.name + "</color>" + Singleton<CoreStaticData>.GetInstance().GetText(1623);
                // Each new speaker resets the countdown to five seconds. A countdown already
                // running picks up the new value instead of a second one starting.
                m_speakTime = 5;

                if (!m_inSpeak)
                {
                    StartCoroutine(TimeDownToHideSpeak());
                }
            }
        }
    }

    public void HideOtherSpeakNotice()
    {
        if (tran_speakTips.gameObject.activeSelf)
        {
            tran_speakTips.gameObject.SetActive(false);
        }
    }

    IEnumerator TimeDownToHideSpeak()
    {
        m_inSpeak = true;

        // Counts down in unscaled time. If m_inSpeak is cleared from outside, the coroutine exits
        // without hiding the notice.
        while (m_speakTime > 0)
        {
            if (!m_inSpeak)
            {
                yield break;
            }

            m_speakTime -= Time.unscaledDeltaTime;
            yield return 0;
        }
        yield return null;
        m_inSpeak = false;
        // Clearing the playing flag lets Update start the next queued voice clip.
        Singleton<SpeakManager>.GetInstance().isInVoicePlaying = false;
        HideOtherSpeakNotice();
    }

    IEnumerator VoiceTimeCD()
    {
        m_lastTime = 0;
        m_currTime = 0;

        // The label shows the integer part of the remaining time, so 9.7 shows 9 and 0.4 shows 0.
        // It only changes when that integer changes.
        while (speakCD > 0)
        {
            m_currTime = (int)speakCD;

            if (m_lastTime != m_currTime)
            {
                m_lastTime = m_currTime;
                txt_speak_timeCD.text = m_currTime.ToString();
            }

            speakCD -= Time.unscaledDeltaTime;

            yield return 0;
        }

        // Snaps the value to exactly 0 so Talk's equality check can start a new cooldown next
        // time.
        speakCD = 0;
        txt_speak_timeCD.gameObject.SetActive(false);
        img_speakBtn.material = null;
        yield return null;
    }

    /// <summary>
    /// 按住开始录音
    /// </summary>
    public void Talk()
    {
        if (Singleton<MainGameManager>.GetInstance().IsGameStart)
        {
            //开始录音
            if (CanSpeak)
            {
                // Recording starts whenever the cooldown is over.
                StartCoroutine(Singleton<SpeakManager>.GetInstance().RecordStart());
                // A new 10-second cooldown starts only from exactly 0. VoiceTimeCD and
                // HideVoiceNotice both leave the value at 0.
                if (speakCD == 0)
                {
                    speakCD = 10;
                    img_speakBtn.material = Singleton<CoreStaticData>.GetInstance().btnGrey;
                    txt_speak_timeCD.gameObject.SetActive(true);
                    StartCoroutine(VoiceTimeCD());
                }
            }
            else
            {//弹出CD时间
                // During cooldown, a living player's role shows a localized pop-up label instead
                // of recording.
                if (Singleton<MainGameManager>.GetInstance().IsGameStart && Singleton<MainGameManager>.GetInstance().CurrRole != null && !Singleton<MainGameManager>.GetInstance().CurrRole.isDie)
                {
                    Singleton<MainGameManager>.GetInstance().CurrRole.SetPopLabel(Singleton<CoreStaticData>.GetInstance().GetText(1621));
                }
            }
        }

    }
    /// <summary>
    /// 停止录音
    /// </summary>
    public void TalkOver()
    {
        Singleton<SpeakManager>.GetInstance().RecordStop();
    }
    #endregion

    //获取玩家名称颜色
    string GetPlayerNameColor(NetPLAYER player)
    {
        string text = "<color=#FFFFFFFF>";

        // In team mode, the speaker's team decides the color whether or not they are the local
        // player; yellow and others fall to white. In melee, the local player gets the same tag as
        // the green team and everyone else the same tag as the red team.
        if (CoreDataManager.instance.IsCurrPlayer(player.ID))
        {
            if (Singleton<MainGameManager>.GetInstance().IsGameType(eMatchType.match_type_team))
            {
                switch ((eTeamColorTag)player.team_tag)
                {
                    case eTeamColorTag.red_team_tag:
                        text = "<color=#D0491CFF>";
                        break;
                    case eTeamColorTag.green_team_tag:
                        text = "<color=#12D22EFF>";
                        break;
                    case eTeamColorTag.blue_team_tag:
                        text = "<color=#24E3FFFF>";
                        break;
                    default:
                        text = "<color=#FFFFFFFF>";
                        break;
                }
            }
            else if (Singleton<MainGameManager>.GetInstance().IsGameType(eMatchType.match_type_melee))
            {
                text = "<color=#12D22EFF>";
            }
        }
        else
        {
            if (Singleton<MainGameManager>.GetInstance().IsGameType(eMatchType.match_type_team))
            {
                switch ((eTeamColorTag)player.team_tag)
                {
                    case eTeamColorTag.red_team_tag:
                        text = "<color=#D0491CFF>";
                        break;
                    case eTeamColorTag.green_team_tag:
                        text = "<color=#12D22EFF>";
                        break;
                    case eTeamColorTag.blue_team_tag:
                        text = "<color=#24E3FFFF>";
                        break;
                    default:
                        text = "<color=#FFFFFFFF>";
                        break;
                }
            }
            else if (Singleton<MainGameManager>.GetInstance().IsGameType(eMatchType.match_type_melee))
            {
                text = "<color=#D0491CFF>";
            }
        }

        return text;
    }

    #region 重载函数
    protected override void SetWindowId()
    {
        ID = WindowID.WindowID_MainGame;
    }

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();

        // Widgets are found by child name. N_Btn_UseProp supplies the button, its image and
        // tran_prop, so all three refer to the same object.
        InitWindowCoreData();

        btn_Resur = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_Resurgence");
        btn_Prop = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_UseProp");
        btn_Chat = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_Chat");

        btn_smile = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_Smile");
        btn_cry = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_Cry");
        btn_bad = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_Bad");
        btn_angry = GameUtility.FindDeepChild<Button>(gameObject, "N_Btn_Angry");

        c_textDes = GameUtility.FindDeepChild<Text>(gameObject, "c_textDes");
        txt_nameL = GameUtility.FindDeepChild<Text>(gameObject, "txt_nameL");
        txt_nameR = GameUtility.FindDeepChild<Text>(gameObject, "txt_nameR");

        text_killTitle = GameUtility.FindDeepChild<Text>(gameObject, "text_killTitle");

        txt_Time = GameUtility.FindDeepChild<Text>(gameObject, "Text_Time");
        txt_DoubleKill_Right = GameUtility.FindDeepChild<Text>(gameObject, "DoubleKill_Right");
        txt_KillName_Right = GameUtility.FindDeepChild<Text>(gameObject, "KillName_Right");

        txt_DoubleKill_Left = GameUtility.FindDeepChild<Text>(gameObject, "DoubleKill_Left");
        txt_KillName_Left = GameUtility.FindDeepChild<Text>(gameObject, "KillName_Left");
        txt_DoubleKill_Left_02 = GameUtility.FindDeepChild<Text>(gameObject, "DoubleKill_Left_02");

        txt_ResurTime = GameUtility.FindDeepChild<Text>(gameObject, "ResurTime");
        txt_PropName = GameUtility.FindDeepChild<Text>(gameObject, "Text_PropName");

        txt_condition = GameUtility.FindDeepChild<Text>(gameObject, "txt_condition");
        txt_currPoint = GameUtility.FindDeepChild<Text>(gameObject, "txt_currPoint");
        Text_PropDes = GameUtility.FindDeepChild<Text>(gameObject, "Text_PropDes");

        tran_speakTips = GameUtility.FindDeepChild<Transform>(gameObject, "tran_speakTips");

        tran_speakTips_self = GameUtility.FindDeepChild<Transform>(gameObject, "tran_speakTips_self");

        txt_voiceTips = GameUtility.FindDeepChild<Text>(gameObject, "txt_voiceTips");

        txt_voiceTips_self = GameUtility.FindDeepChild<Text>(gameObject, "txt_voiceTips_self");


        txt_speak_timeCD = GameUtility.FindDeepChild<Text>(gameObject, "txt_speak_timeCD");

        img_speakBtn = GameUtility.FindDeepChild<Image>(gameObject, "img_speakBtn");

        img_Resur = GameUtility.FindDeepChild<Image>(gameObject, "N_Btn_Resurgence");
        img_Face_Right = GameUtility.FindDeepChild<Image>(gameObject, "Face_Right");
        img_Face_Left = GameUtility.FindDeepChild<Image>(gameObject, "Face_Left");
        img_PropIcon = GameUtility.FindDeepChild<Image>(gameObject, "N_Btn_UseProp");
        img_mapBg = GameUtility.FindDeepChild<Image>(gameObject, "img_mapBg");

        tran_mapPoints = GameUtility.FindDeepChild<RectTransform>(gameObject, "tran_mapPoints");
        tran_prop = GameUtility.FindDeepChild<Transform>(gameObject, "N_Btn_UseProp");

        tran_gradeView = GameUtility.FindDeepChild<Transform>(gameObject, "GradeView");


        // The grade row is chosen once, when the window wakes, from the player's season honor
        // maximum.
        _currGradeData = Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax);

        //设置排行
        c_txt_Single_Rank = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_Single_Rank");
        c_txt_Single_Name = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_Single_Name");
        c_txt_Single_Point = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_Single_Point");
        c_txt_GameTime = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_GameTime");
        c_txt_TimeOver = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_TimeOver");
        c_txt_Resur = GameUtility.FindDeepChild<Text>(gameObject, "c_txt_Resur");

        // Static labels are localized once here. The strings below are kept and joined into texts
        // on each update.
        c_txt_Single_Rank.text = Singleton<CoreStaticData>.GetInstance().GetText(1902);
        c_txt_Single_Name.text = Singleton<CoreStaticData>.GetInstance().GetText(1909);
        c_txt_Single_Point.text = Singleton<CoreStaticData>.GetInstance().GetText(1903);
        c_txt_GameTime.text = Singleton<CoreStaticData>.GetInstance().GetText(1901);
        c_txt_TimeOver.text = Singleton<CoreStaticData>.GetInstance().GetText(1910);
        c_txt_Resur.text = Singleton<CoreStaticData>.GetInstance().GetText(1905);

        c_string_condition_01 = Singleton<CoreStaticData>.GetInstance().GetText(1907);
        c_string_condition_02 = Singleton<CoreStaticData>.GetInstance().GetText(1908);
        c_string_currPoint = Singleton<CoreStaticData>.GetInstance().GetText(1906);

        //击杀

        c_string_streak_02 = Singleton<CoreStaticData>.GetInstance().GetText(803);
        c_string_streak_01 = Singleton<CoreStaticData>.GetInstance().GetText(802);
        c_string_ate = Singleton<CoreStaticData>.GetInstance().GetText(801);
        ////////////////////聊天界面相关
        btn_Chat.onClick.AddListener(() =>
        {
            ShowChatView();
        });

        // Each of the four face buttons sends its own emoji id through SendChatImage.
        btn_smile.onClick.AddListener(() =>
        {
            SmileEvent_1();
        });

        btn_bad.onClick.AddListener(() =>
        {
            BadEvent_4();
        });

        btn_cry.onClick.AddListener(() =>
         {
             CryEvent_2();
         });

        btn_angry.onClick.AddListener(() =>
        {
            AngryEvent_3();
        });
        //////////////复活
        btn_Resur.onClick.AddListener(() =>
        {
            HideResurView();
        });
        ////////使用道具
        btn_Prop.onClick.AddListener(() =>
        {
            UseProp();
        });
    }

    public override void HideWindow(Action action = null)
    {
        // Deactivates without calling the base method, runs the callback, then resets overlays and
        // the kill queue.
        gameObject.SetActive(false);
        if (action != null)
        {
            action();
        }

        InitView();
    }

    public override void ShowWindow(BaseWindowContextData contextData = null)
    {
        base.ShowWindow(contextData);
        // The window is unlocked during the entry fade and locked again when the fade completes.
        IsLock = false;

        this.EnterAnimation(() =>
        {
            IsLock = true;
        });

        // The view reset and grade-row collection happen here, which is why InitRank and the grade
        // checks must follow ShowWindow.
        InitView();
        ResetRankLabel();
       
        RegisterUIEvent();
    }

    public void InitView()
    {
        // Hides every overlay, shows the grade view, resets the item pulse, rank colors and voice
        // state, and drops any queued kill banners.
        SetObjActive(obj_ResurView.gameObject, false);
        SetObjActive(obj_chatView.gameObject, false);
        SetObjActive(obj_TimeOverView.gameObject, false);
        SetObjActive(obj_OchouKillView.gameObject, false);
        SetObjActive(rect_teamCondition.gameObject, false);
        SetObjActive(tran_gradeView.gameObject, true);
        InitPropScale();
        InitFontColor();
        HideVoiceNotice();
        m_killInfoData.Clear();
    }
    void ResetRankLabel()
    {
        InitGradeCondition();
        // Collects the grade rows, then blanks all six ranking slots and hides their medals.
        foreach (var rank in gameRankItem)
        {
            rank.rank.text = string.Empty;
            rank.NickName.text = string.Empty;
            rank.Score.text = string.Empty;
            rank.SetMedalActive(false);
        }
    }
    public void InitFontColor()
    {
        if (gameRankItem != null)
        {
            // Fixed colors go to the three top rows and the player's own row. Rows 3 and 4 keep
            // their prefab colors.
            gameRankItem[0].NickName.color = new Color32(255, 58, 0, 255);
            gameRankItem[0].Score.color = new Color32(255, 58, 0, 255);
            gameRankItem[1].NickName.color = new Color32(255, 126, 58, 255);
            gameRankItem[1].Score.color = new Color32(255, 126, 58, 255);
            gameRankItem[2].NickName.color = new Color32(255, 206, 0, 255);
            gameRankItem[2].Score.color = new Color32(255, 206, 0, 255);
            gameRankItem[5].NickName.color = new Color32(0, 255, 0, 255);
            gameRankItem[5].Score.color = new Color32(0, 255, 0, 255);
            gameRankItem[5].rank.color = new Color32(0, 255, 0, 255);
        }
    }

    #endregion
}
