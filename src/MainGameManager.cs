using System.Collections.Generic;
using monster;
using UIFrameWork;
using UnityEngine;

/// <summary>
/// State of the running match: mode and win condition, teams, the countdown, the roles and the
/// local one (CurrRole), the tracked enemy and the first-time tips. GameCtrl starts it and ticks
/// it every frame; the game-over push or leaving the map stops it.
/// </summary>
public class MainGameManager : Singleton<MainGameManager>
{
    /// <summary>Seconds before the first revive; each revive adds one, up to ReliveWaitMax.</summary>
    private const int ReliveWaitBase = 3;
    private const int ReliveWaitMax = 10;

    private float m_leftTime;
    private int m_shownTime = -1;
    private long m_myEnemy = -1;
    private int m_reliveTimes;
    private bool m_rolesCreated;

    public bool IsGameStart { get; private set; }
    public bool isReconnect { get; set; }
    /// <summary>The local player's role, null until it is spawned.</summary>
    public RoleBase CurrRole { get; private set; }
    /// <summary>Screen width over height: the view box is 750 high and 750 times this wide.</summary>
    public float screenRate = 1f;
    public eMatchType currGameMod;
    public eWinCondition currWinCondition = eWinCondition.SinglePoint;
    public List<eTeamTag> teamList = new List<eTeamTag>();
    public int TeamTargetPoint;

    /// <summary>The battle window when it exists.</summary>
    public UIMainGame GameUI
    {
        get
        {
            return UICenterMasterManager.Instance != null ? UICenterMasterManager.Instance.GetGameWindowScript<UIMainGame>(WindowID.WindowID_MainGame) : null;
        }
    }

    public int ReliveWaitTime
    {
        get { return Mathf.Min(ReliveWaitBase + m_reliveTimes, ReliveWaitMax); }
    }

    /// <summary>Seconds left in the match.</summary>
    public void SetCurrTime(float seconds)
    {
        m_leftTime = seconds;
        m_shownTime = -1;
    }

    /// <summary>The mode decides the win condition: melee ranks players by points, team mode teams by points.</summary>
    public void SetCurrMod(eMatchType mod)
    {
        currGameMod = mod;
        currWinCondition = mod == eMatchType.match_type_team ? eWinCondition.TeamPoint : eWinCondition.SinglePoint;
        teamList.Clear();
    }

    public bool IsGameType(eMatchType type)
    {
        return currGameMod == type;
    }

    public bool IsWinConditionType(eWinCondition condition)
    {
        return currWinCondition == condition;
    }

    /// <summary>One team per camp: team_tag_0 up to campCount-1.</summary>
    public void InitTeamList(int campCount)
    {
        teamList.Clear();
        for (int i = 0; i < campCount; i++)
        {
            teamList.Add((eTeamTag)i);
        }
    }

    public void SetTeamTarPoint(int point)
    {
        TeamTargetPoint = point;
    }

    /// <summary>The match is set up and running: roles, items and messages may now be handled.</summary>
    public void StartGame()
    {
        CurrRole = null;
        m_myEnemy = -1;
        m_reliveTimes = 0;
        m_rolesCreated = false;
        IsGameStart = true;
    }

    /// <summary>Every frame from GameCtrl: the countdown, shown once a second, and late joiners.</summary>
    public void Tick(float deltaTime)
    {
        if (!IsGameStart)
        {
            return;
        }
        m_leftTime = Mathf.Max(0, m_leftTime - deltaTime);
        int seconds = Mathf.CeilToInt(m_leftTime);
        if (seconds != m_shownTime && GameUI != null)
        {
            m_shownTime = seconds;
            GameUI.SetTimes(seconds);
        }
        if (m_rolesCreated && Singleton<MessageEventRegister>.GetInstance().PlayerEnterInfoList.Count > 0)
        {
            CreateEnteredRoles();
        }
    }

    /// <summary>A spawned role gets its minimap point; the local one becomes CurrRole and the camera follows it.</summary>
    public void AddRoleToList(RoleCtrl ctrl)
    {
        if (ctrl.role.objType == eObjType.PlayerRole)
        {
            CurrRole = ctrl.role;
            GameCtrl.FollowRole(ctrl.role.objTran);
        }
        ctrl.role.CreateMapPoint();
    }

    public void RemoveRoleList(RoleCtrl ctrl)
    {
        if (ctrl != null && CurrRole == ctrl.role)
        {
            CurrRole = null;
        }
    }

    /// <summary>
    /// Runs once every role of the enter reply exists: the buffs and late joiners cached before
    /// are replayed.
    /// </summary>
    public void DoAllEvent()
    {
        MessageEventRegister register = Singleton<MessageEventRegister>.GetInstance();
        foreach (oSERVER_MSG_BUFF_APPLY_PUSH buff in register.buffApplyList)
        {
            foreach (long tarId in buff.targets)
            {
                RoleBase tar;
                if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(tarId, out tar) && !tar.isDie)
                {
                    tar.AddBuffEffect(buff.objectid, buff.configid);
                }
            }
        }
        register.buffApplyList.Clear();
        CreateEnteredRoles();
        m_rolesCreated = true;
        UpdateRank();
    }

    /// <summary>Roles for the players who entered after the enter reply, unless watching or already there.</summary>
    private void CreateEnteredRoles()
    {
        List<oSERVER_ENTER_GAME_PUSH> entered = Singleton<MessageEventRegister>.GetInstance().PlayerEnterInfoList;
        foreach (oSERVER_ENTER_GAME_PUSH info in entered.ToArray())
        {
            NetPLAYER player;
            RoleBase role;
            ObjCtrl ctrl;
            long id = info.BattleInitPlayer.player.id;
            if (CoreDataManager.instance.GetNetPlayer(id, out player) && player.state != (uint)ePlayerState.kWatched
                && !Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(id, out role)
                && Singleton<CreateObjCenter>.GetInstance().CreateRole(player.monsterid, new Vector3(info.BattleInitPlayer.X, info.BattleInitPlayer.Y), id, out ctrl))
            {
                AddRoleToList(ctrl as RoleCtrl);
            }
        }
        entered.Clear();
    }

    /// <summary>The local role was revived: the next wait is longer.</summary>
    public void ChangeReliveTimes()
    {
        m_reliveTimes++;
    }

    public bool IsMyEnemy(long id)
    {
        return id != -1 && id == m_myEnemy;
    }

    /// <summary>The player that ate the local role shows as a skull on the minimap; -1 clears it.</summary>
    public void SetMyEnemy(long id)
    {
        long old = m_myEnemy;
        m_myEnemy = id;
        if (GameUI != null)
        {
            GameUI.ChangeMyEnemy(old, id);
        }
    }

    public void UpdateRank()
    {
        if (GameUI != null)
        {
            GameUI.UpdateSort(currWinCondition);
        }
    }

    /// <summary>The settlement arrived: the time-over view plays (and then the results), and the match stops.</summary>
    public void OverGame()
    {
        if (GameUI != null)
        {
            GameUI.TimeOver();
        }
        IsGameStart = false;
        if (CurrRole != null)
        {
            CurrRole.SetMoveState(eMoveState.idle);
        }
    }

    /// <summary>Every object goes back to its pool and every effect away; the match is stopped.</summary>
    public void ClearCurrMap()
    {
        IsGameStart = false;
        foreach (ObjectBase obj in Singleton<ObjectManager>.GetInstance().AllObjects)
        {
            obj.RemoveObject();
            if (obj.objTran != null)
            {
                obj.DespawnObj();
            }
        }
        CurrRole = null;
        Singleton<EffectManager>.GetInstance().DespawnAllEffects();
    }

    public void PopFirstLvUp()
    {
        PopOnce("FirstLvUp", 1632);
    }

    public void PopFirstEvolution()
    {
        PopOnce("FirstEvolution", 1633);
    }

    public void PopFirstKillRole()
    {
        PopOnce("FirstKillRole", 1634);
    }

    /// <summary>After every revive of the local role.</summary>
    public void PopReliveTips()
    {
        PopTips(1635);
    }

    /// <summary>A tip shown over the local role only the first time ever (kept in PlayerPrefs).</summary>
    private void PopOnce(string key, int textId)
    {
        if (PlayerPrefs.GetInt(key, 0) == 0 && CurrRole != null)
        {
            PlayerPrefs.SetInt(key, 1);
            PopTips(textId);
        }
    }

    private void PopTips(int textId)
    {
        if (CurrRole != null && Singleton<CoreStaticData>.GetInstance().textDic.ContainsKey(textId))
        {
            CurrRole.SetPopLabel(Singleton<CoreStaticData>.GetInstance().GetText(textId));
        }
    }
}
