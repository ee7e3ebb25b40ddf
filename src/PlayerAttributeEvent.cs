/*
 * Connects server-side attribute changes on a networked player to client-side reactions.
 * AddCurrPlayerEvent registers one callback per attribute name on the current player through
 * RegAttrModifyCall. When an attribute changes, its callback receives the unit id and the new
 * attribute, looks up the matching RoleBase in ObjectManager and pushes the value into it.
 * Handlers that find no role for the id do nothing. Coin and season-honor changes go to UI windows
 * and statistics instead of a role.
 */
using UnityEngine;

public class PlayerAttributeEvent : Singleton<PlayerAttributeEvent>
{
    /// <summary>
    /// 角色属性事件
    /// </summary>


    public PlayerAttributeEvent()
    {
    }
    /// <summary>
    /// 角色加载事件
    /// </summary>
    //添加所有玩家属性的监听
    public void AddCurrPlayerEvent()
    {
        // Every registration here targets CoreDataManager.instance.CurrentPlayer, so it must be
        // set before this runs. OnPositionChange and OnKillFoodChange are public registering
        // methods that are not part of this set.
        OnOwnItemChange(CoreDataManager.instance.CurrentPlayer);
        OnCurrPointChange(CoreDataManager.instance.CurrentPlayer);
        OnkillEnemyChange(CoreDataManager.instance.CurrentPlayer);


        //buff的监听
        OnInvincibleChange(CoreDataManager.instance.CurrentPlayer);
        OnCloakingChange(CoreDataManager.instance.CurrentPlayer);
        OnAnchorageChange(CoreDataManager.instance.CurrentPlayer);
        OnReverseChange(CoreDataManager.instance.CurrentPlayer);
        OnCoinChange(CoreDataManager.instance.CurrentPlayer);

        OnSeasonHonorMaxChange(CoreDataManager.instance.CurrentPlayer);
        OnMaxStreakKillChange(CoreDataManager.instance.CurrentPlayer);
    }
    public void OnPositionChange(NetPLAYER player)
    {
        // Both axes share one handler, which tells them apart by attr.name.
        player.RegAttrModifyCall("x", OnPositionChangeEvent);
        player.RegAttrModifyCall("y", OnPositionChangeEvent);
    }

    void OnPositionChangeEvent(long id, tframework.oAttribute attr)
    {
        RoleBase role;
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(id, out role, false))
        {
            // Only the changed axis is applied, read as value_float. Any other attribute name
            // reaching this handler is ignored.
            if (attr.name == "x")
                role.PositionChangeX(attr.value.value_float);
            if (attr.name == "y")
                role.PositionChangeY(attr.value.value_float);
        }
    }

    public void OnCurrPointChange(NetPLAYER player)
    {
        player.RegAttrModifyCall("cur_point", OnCurrPointChangeEvent);
    }

    void OnCurrPointChangeEvent(long id, tframework.oAttribute attr)
    {
        RoleBase role;
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(id, out role, false))
        {
            // The int64 point value is cast to int before use. Satiation follows every change,
            // while the level-progress call depends on the direction of the change.
            role.SetSatiation((int)attr.value.value_int64);
            // Compares against the role's last seen point. For example, with lastPoint 40 a new
            // value of 55 calls SetLevelProgress(false) and stores 55, and a new value of 30 calls
            // SetLevelProgress(true). An unchanged value makes no call and leaves lastPoint as it
            // is.
            if (role.lastPoint < (int)attr.value.value_int64)
            {
                role.SetLevelProgress(false);
                role.lastPoint = (int)attr.value.value_int64;
            }
            else if (role.lastPoint > (int)attr.value.value_int64)
            {
                role.SetLevelProgress(true);
                role.lastPoint = (int)attr.value.value_int64;
            }
        }
    }
        

    public void OnOwnItemChange(NetPLAYER player)
    {
        player.RegAttrModifyCall("own_item_id", OnOwnItemChangeEvent);
    }

    void OnOwnItemChangeEvent(long id, tframework.oAttribute attr)
    {
        RoleBase role;
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(id, out role, false))
        {
            // Zero means no item is held and clears the role's current prop.
            if (attr.value.value_int64 == 0)
            {
                role.ClearCurrProp();
            }
            else if (Singleton<CoreStaticData>.GetInstance().itemDic.ContainsKey((int)attr.value.value_int64))
                role.SetCurrProp(Singleton<CoreStaticData>.GetInstance().itemDic[(int)attr.value.value_int64]);
            else
            {
                // An id missing from itemDic is only logged, and the role keeps its previous prop.
                IxrilorCustom.Debug.Error("can not find ITEM id is : " + (int)attr.value.value_int64);
            }
        }
    }

    public void OnKillFoodChange(NetPLAYER player)
    {
        player.RegAttrModifyCall("kill_food", OnKillFoodChangeEvent);
    }

    void OnKillFoodChangeEvent(long id, tframework.oAttribute attr)
    {
        RoleBase role;
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(id, out role, false))
        {
        }
    }

    public void OnkillEnemyChange(NetPLAYER player)
    {
        player.RegAttrModifyCall("kill_enemy", OnKillEnemyChangeEvent);
    }

    void OnKillEnemyChangeEvent(long id, tframework.oAttribute attr)
    {
        RoleBase role;
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(id, out role, false))
        {
            // The new kill count itself is not read. The rank list is recomputed only when the
            // match is won by single or team kill count.
            if (Singleton<MainGameManager>.GetInstance().IsWinConditionType(eWinCondition.SingleKillCount) ||
                Singleton<MainGameManager>.GetInstance().IsWinConditionType(eWinCondition.TeamKillCount))
            {
                Singleton<MainGameManager>.GetInstance().UpdateRank();
            }
        }
    }

    public void OnReverseChange(NetPLAYER player)
    {
        player.RegAttrModifyCall("attr_reverse", OnReverseChangeEvent);
    }

    void OnReverseChangeEvent(long id, tframework.oAttribute attr)
    {
        RoleBase role;
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(id, out role, false))
        {
            // Any positive value turns reversal on with direction -1. Zero or a negative value
            // restores direction 1 and turns reversal off.
            if (attr.value.value_int64 > 0)
            {
                role.SetDir(-1);
                role.SetReverse(true);
            }
            else
            {
                role.SetDir(1);
                role.SetReverse(false);
            }
        }
    }


    public void OnInvincibleChange(NetPLAYER player)
    {
        player.RegAttrModifyCall("attr_invincible", OnInvincibleChangeEvent);
    }

    void OnInvincibleChangeEvent(long id, tframework.oAttribute attr)
    {
        RoleBase role;
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(id, out role, false))
        {
            // Uses the same rule as the other buff flags: positive means on, zero or negative
            // means off.
            if (attr.value.value_int64 > 0)
            {
                role.SetInvincible(true);
            }
            else
            {
                role.SetInvincible(false);
            }
        }
    }

    public void OnAnchorageChange(NetPLAYER player)
    {
        player.RegAttrModifyCall("attr_anchorage", OnAnchorageChangeEvent);
        
    }

    void OnAnchorageChangeEvent(long id, tframework.oAttribute attr)
    {
        RoleBase role;
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(id, out role, false))
        {
            if (attr.value.value_int64 > 0)
            {
                role.SetFixedBody(true);
            }
            else
            {
                role.SetFixedBody(false);
            }
        }
    }
    
    public void OnCloakingChange(NetPLAYER player)
    {
        player.RegAttrModifyCall("attr_cloaking", OnCloakingChangeEvent);
    }

    void OnCloakingChangeEvent(long id, tframework.oAttribute attr)
    {
        RoleBase role;
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(id, out role, false))
        {
            if (attr.value.value_int64 > 0)
            {
                // Positive cloaking starts invisibility with argument 0f, and any other value ends
                // it through OverInvisible.
                role.InvisibleBody(0f);
            }
            else
            {
                role.OverInvisible();
            }
        }
    }


    public void OnCoinChange(NetPLAYER player)
    {
        player.RegAttrModifyCall("diamond", OnCoinChangeEvent);
    }

    void OnCoinChangeEvent(long id, tframework.oAttribute attr)
    {
        // Only the local player's diamond changes reach the UI. Each window is refreshed only if
        // GetGameWindowScript returns it, so windows that are not open are skipped.
        if(CoreDataManager.instance.IsCurrPlayer(id))
        {
            var ui = UIFrameWork.UICenterMasterManager.Instance.GetGameWindowScript<UIMainMenu>(UIFrameWork.WindowID.WindowID_MainMenu);
            if(ui!=null)
            {
                ui.OnCoinChange();
            }
            var ui2 = UIFrameWork.UICenterMasterManager.Instance.GetGameWindowScript<UIMonsters>(UIFrameWork.WindowID.WindowID_Monsters);
            if (ui2 != null)
            {
                ui2.OnMonsterCoinChange();
            }
        }
    }

    public void OnSeasonHonorMaxChange(NetPLAYER player)
    {
        player.RegAttrModifyCall("seasonhonormax", OnSeasonHonorMaxChangeEvent);
    }   

    void OnSeasonHonorMaxChangeEvent(long id, tframework.oAttribute attr)
    {
        // Ignores id and attr and reads seasonhonormax straight from the current player. It maps
        // that value through RankDataManager to a grade and reports the grade's dan_lv together
        // with the current player's ID.
        Singleton<DataStatisticsManager>.GetInstance().PlayerLevel(CoreDataManager.instance.CurrentPlayer.ID, Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax).dan_lv);
    }


    public void OnMaxStreakKillChange(NetPLAYER player)
    {
        player.RegAttrModifyCall("kill_streakmax", OnMaxStreakKillChangeEvent);
    }

    void OnMaxStreakKillChangeEvent(long id, tframework.oAttribute attr)
    {
        
    }
}
