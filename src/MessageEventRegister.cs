/*
 * Routes server messages for a match, plus a few lobby replies, to game objects, analytics calls
 * and UI windows. The constructor registers each handler with MessageHandlerManager, keyed by
 * message id. Many in-match handlers first reject a non-success code, then look up the target role
 * or item through ObjectManager and act at once. When the target or the match is not ready yet,
 * they queue a MsgEventCheck whose retry closure sets EventCheckResult to true once it has done
 * its work. Some also pass a fallback that stores the id or message in one of the public cache
 * lists. GameInitEvent and GameSettleEvent bracket a match: both reset the voice queue and update
 * first-three-games analytics counters, with GameInitEvent skipping that counting on a reconnect.
 */
using IxrilorCustom;
using monster;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using UIFrameWork;
using UnityEngine;

/// <summary>
/// Reached through Singleton&lt;MessageEventRegister&gt;. Creating the instance is what wires up
/// every handler, because the constructor calls RegisterMainGameEvent; calling
/// RegisterMainGameEvent again would register the same callbacks a second time.
/// </summary>
public class MessageEventRegister : Singleton<MessageEventRegister>
{
    //这个list用来处理初始化顺序相关的缓存消息
    public List<oSERVER_ENTER_GAME_PUSH> PlayerEnterInfoList = new List<oSERVER_ENTER_GAME_PUSH>();
    //玩家掉线重连会收到Buff信息
    public List<oSERVER_MSG_BUFF_APPLY_PUSH> buffApplyList = new List<oSERVER_MSG_BUFF_APPLY_PUSH>();
    //食物吃掉的list,如果玩家还没进入游戏或者因为进入顺序不对，先做缓存
    public List<Int64> DevourFoodList = new List<Int64>();
    //道具捡起的list，如果玩家还没进入游戏或者因为进入顺序不对，先做缓存
    public List<Int64> PickUpPropList = new List<Int64>();
    //刷新道具的list，如果玩家还没进入游戏或者因为进入顺序不对，先做缓存
    public List<oSERVER_MSG_REFURBISH_ITEM_PUSH> ReflashPropList = new List<oSERVER_MSG_REFURBISH_ITEM_PUSH>();
    //刷新食物的list，如果玩家还没进入游戏或者因为进入顺序不对，先做缓存
    public List<oSERVER_MSG_REFURBISH_FOOD_PUSH> ReflashFoodList = new List<oSERVER_MSG_REFURBISH_FOOD_PUSH>();

    //游戏结算奖励列表
    public List<monster.oBATTLE_GIVE_REWARDS> SingleBattleRewardList = new List<monster.oBATTLE_GIVE_REWARDS>();
    /// <summary>
    /// GameSettleEvent replaces both reward lists with the lists carried in the settlement push
    /// rather than appending to them, so they hold only the results of the latest match.
    /// </summary>
    public List<monster.oBATTLE_TEAM_SETTLEMENT> TeamBattleRewardList = new List<monster.oBATTLE_TEAM_SETTLEMENT>();

    //语音消息列表
    public List<monster.oSERVER_MSG_BATTLE_VOICE_PUSH> playerVoiceList = new List<monster.oSERVER_MSG_BATTLE_VOICE_PUSH>();

    //构造函数
    public MessageEventRegister()
    {
        //注册一次
        RegisterMainGameEvent();
    }
    /// <summary>
    /// Hands a deferred check to MessageHandlerManager.MsgEventCheck. Every retry path in this
    /// class goes through here, and each closure it queues sets EventCheckResult to true only on
    /// the pass where it actually applied its message.
    /// </summary>
    private void AddToMsgCheckEvent(MsgEventCheck _info)
    {
        MessageHandlerManager.Instance.MsgEventCheck.Add(_info);
        return;
    }
    /// <summary>
    /// 注册游戏过程中对象相关的回调
    /// </summary>
    public void RegisterMainGameEvent()
    {
        // Each registration binds a message id, cast to int from monster.MSG_ROOM or
        // ServerProtoID, to a handler that receives the decoded IExtensible. Most handlers use a
        // direct cast to their concrete type, so pairing an id with the wrong handler would throw
        // InvalidCastException on that cast.
        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.GAME_INIT, GameInitEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.PLAYER_ENTER, PlayerEnterEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.BUFF_APPLY, BuffApplyEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.BUFF_REMOVE, BuffRemoveEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.PLOT_TRIGGER, PlotTriggerEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.PLOT_TRIGGER_FIXED, PlotTriggerFixedEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.PLOT_HIT, PlotHitEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.MOVEPOINT_PUSH, PointMovePushEvent, false);
        // The POS_MOVE_PUSH id is served by FixPositionEvent, which applies a corrected position,
        // while MOVEPOINT_PUSH sets a move target.
        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.POS_MOVE_PUSH, FixPositionEvent, false);

        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.FOOD_BEATE, FoodDevourEvent, false);

        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.PROP_PICKUP, PropPickupEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.USE_PROP, UsePropEvent, false);

        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.FOOD_REFLASH, FoodReflashEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.PORP_REFLASH, PropReflashEvent, false);

        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.ROLE_RELIVE, RoleReflashEvent, false);

        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.ENEMY_BEATE, EnemyBeAteEvent, false);

        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.GAME_OVER, GameSettleEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.GAME_GIF, PlayerGifEvent, false);

        // From here the ids come from ServerProtoID, and the handlers forward replies to lobby
        // window scripts instead of match objects.
        MessageHandlerManager.Instance.AddMsgCallBack((int)ServerProtoID.SERVER_MSG_SIGN_AWS, PlayerSignEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)ServerProtoID.SERVER_MSG_TASK_REWARD_AWS, TaskRewardEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)ServerProtoID.SERVER_MSG_MAIL_OPEN_AWS, MailOpenEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)ServerProtoID.SERVER_MSG_LADDER_REWARD_AWS, SeasonRewardEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)ServerProtoID.SERVER_MSG_BUY_MONSTER_AWS, BuyMonsterEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)ServerProtoID.SERVER_MSG_SELECT_MONSTER_AWS, SelectMonsterEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)ServerProtoID.SERVER_MSG_CHANGE_SKIN_AWS, ChangeSkinEvent, false);
        MessageHandlerManager.Instance.AddMsgCallBack((int)ServerProtoID.SERVER_MSG_BUY_SKIN_AWS, BuySkinEvent, false);

        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.PLAYER_VOICE, VoicePushEvent, false);

        MessageHandlerManager.Instance.AddMsgCallBack((int)monster.MSG_ROOM.BUFF_IMMUNE, BuffImmunePush, false);
    }

    /// <summary>
    /// 游戏初始化回调
    /// </summary>
    /// <param name="msg"></param>
    private void GameInitEvent(IExtensible msg)
    {
        // LeftTime arrives in milliseconds and is divided by 1000 further down, so 90000 becomes
        // 90 seconds of match time. The match mode, the team count and the victory score are all
        // read from the scene entry for scene_config_id.
        oSERVER_ENTER_GAME_AWS info = (oSERVER_ENTER_GAME_AWS)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }

        // On a reconnect the whole analytics block is skipped, so a rejoined match is not counted
        // as another start.
        if (!MainGameManager.GetInstance().isReconnect)
        {
            // Each counter stops at 3. With StartSingleGameCount at 2, a melee start raises it to
            // 3 and fires ThirdGameStart; after that the < 3 test fails and no further start
            // events are sent. For melee, the first start reports guidance step 12 instead of a
            // first-game event.
            if (PlayerUmengData.GetInstance().StartSingleGameCount < 3 && CoreStaticData.GetInstance().sceneDic[info.scene_config_id].match_type == (int)eMatchType.match_type_melee)
            {
                PlayerUmengData.GetInstance().StartSingleGameCount += 1;
                if (PlayerUmengData.GetInstance().StartSingleGameCount == 1)
                {
                    DataStatisticsManager.GetInstance().GuidancePlayerMisson(12);
                }
                if (PlayerUmengData.GetInstance().StartSingleGameCount == 2)
                {
                    DataStatisticsManager.GetInstance().SecendGameStart(CoreDataManager.instance.CurrentPlayer.ID, (monster.eMatchType)CoreStaticData.GetInstance().sceneDic[info.scene_config_id].match_type);
                }
                if (PlayerUmengData.GetInstance().StartSingleGameCount == 3)
                {
                    DataStatisticsManager.GetInstance().ThirdGameStart(CoreDataManager.instance.CurrentPlayer.ID, (monster.eMatchType)CoreStaticData.GetInstance().sceneDic[info.scene_config_id].match_type);
                }
            }
            // Team starts keep their own counter with the same cap of 3, and the first team start
            // reports FristGameStart.
            if (PlayerUmengData.GetInstance().StartTeamGameCount < 3 && CoreStaticData.GetInstance().sceneDic[info.scene_config_id].match_type == (int)eMatchType.match_type_team)
            {
                PlayerUmengData.GetInstance().StartTeamGameCount += 1;
                if (PlayerUmengData.GetInstance().StartTeamGameCount == 1)
                {
                    DataStatisticsManager.GetInstance().FristGameStart(CoreDataManager.instance.CurrentPlayer.ID, (monster.eMatchType)CoreStaticData.GetInstance().sceneDic[info.scene_config_id].match_type);
                }
                if (PlayerUmengData.GetInstance().StartTeamGameCount == 2)
                {
                    DataStatisticsManager.GetInstance().SecendGameStart(CoreDataManager.instance.CurrentPlayer.ID, (monster.eMatchType)CoreStaticData.GetInstance().sceneDic[info.scene_config_id].match_type);
                }
                if (PlayerUmengData.GetInstance().StartTeamGameCount == 3)
                {
                    DataStatisticsManager.GetInstance().ThirdGameStart(CoreDataManager.instance.CurrentPlayer.ID, (monster.eMatchType)CoreStaticData.GetInstance().sceneDic[info.scene_config_id].match_type);
                }
            }

            // Reports the chosen monster and skin by their display text, looked up through
            // monsterDic and skinDic from the current monster id and skin id.
            DataStatisticsManager.GetInstance().SelectMonster(CoreStaticData.GetInstance().GetText(CoreStaticData.GetInstance().monsterDic[CoreDataManager.instance.CurrMonsterId].MonsterName), CoreStaticData.GetInstance().GetText(CoreStaticData.GetInstance().skinDic[CoreDataManager.instance.CurrMonsterSkin].SkinName));
            // Per-match counting: melee and team scenes report to different calls, and any other
            // match type reports nothing here.
            if (CoreStaticData.GetInstance().sceneDic[info.scene_config_id].match_type == (int)eMatchType.match_type_melee)
            {
                DataStatisticsManager.GetInstance().SingleGameCount(info.SceneID, CoreDataManager.instance.CurrentPlayer.ID);
            }
            else if (CoreStaticData.GetInstance().sceneDic[info.scene_config_id].match_type == (int)eMatchType.match_type_team)
            {
                DataStatisticsManager.GetInstance().TeamGameCount(info.SceneID, CoreDataManager.instance.CurrentPlayer.ID);
            }
        }

        // Voice state, the cached enter pushes and the match clock are reset before the mode and
        // team data are set, so nothing queued before this init message carries over into the
        // match.
        InitVoiceList();
        //清空缓存列表
        PlayerEnterInfoList.Clear();
        //初始化游戏时间
        MainGameManager.GetInstance().SetCurrTime((float)info.LeftTime / 1000);
        //设置当前游戏模式
        MainGameManager.GetInstance().SetCurrMod((eMatchType)CoreStaticData.GetInstance().sceneDic[info.scene_config_id].match_type);

        //如果当前游戏模式种为队伍模式
        if (MainGameManager.GetInstance().IsGameType(eMatchType.match_type_team))
        {
            //初始化队伍列表
            MainGameManager.GetInstance().InitTeamList(CoreStaticData.GetInstance().sceneDic[info.scene_config_id].camp_count);
            //初始化胜利积分条件
            MainGameManager.GetInstance().SetTeamTarPoint(CoreStaticData.GetInstance().sceneDic[info.scene_config_id].Victory);
        }

        //刷新玩家
        foreach (oBATTLE_INIT_PLAYER player in info.BattleInitPlayer)
        {
            // Only other players already known to CoreDataManager get their attribute events
            // re-fired. The local player and ids that GetNetPlayer cannot resolve are skipped.
            NetPLAYER playerData;
            if (CoreDataManager.IsInstanced && !CoreDataManager.instance.IsCurrPlayer(player.player.id) && CoreDataManager.instance.GetNetPlayer(player.player.id, out playerData))
            {
                // Fires every attribute change event for this player so that listeners refresh
                // from its current NetPLAYER data.
                PlayerAttributeEvent.GetInstance().OnOwnItemChange(playerData);
                PlayerAttributeEvent.GetInstance().OnCurrPointChange(playerData);
                PlayerAttributeEvent.GetInstance().OnkillEnemyChange(playerData);
                PlayerAttributeEvent.GetInstance().OnInvincibleChange(playerData);
                PlayerAttributeEvent.GetInstance().OnCloakingChange(playerData);
                PlayerAttributeEvent.GetInstance().OnAnchorageChange(playerData);
                PlayerAttributeEvent.GetInstance().OnReverseChange(playerData);
            }
        }
        // GameCtrl is initialised last, after time, mode, team data and player attributes are in
        // place. When no GameCtrl instance exists, this step is skipped.
        if (GameCtrl.Instance != null) { GameCtrl.Instance.Init(); }
        return;
    }

    /// <summary>
    /// 新玩家进入游戏
    /// </summary>
    /// <param name="msg"></param>
    private void PlayerEnterEvent(IExtensible msg)
    {
        // Refreshes a joining player's attribute listeners and caches the push. Failed codes
        // return before anything is stored.
        oSERVER_ENTER_GAME_PUSH info = (oSERVER_ENTER_GAME_PUSH)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }

        // The attribute refresh needs CoreDataManager. Without it, the push is still cached below.
        if (CoreDataManager.IsInstanced)
        {
            // A push naming the local player is logged as an error and gets no attribute refresh,
            // but it is still cached.
            if (!CoreDataManager.instance.IsCurrPlayer(info.BattleInitPlayer.player.id))
            {
                NetPLAYER player = null;
                if (CoreDataManager.instance.GetNetPlayer(info.BattleInitPlayer.player.id, out player))
                {
                    PlayerAttributeEvent.GetInstance().OnOwnItemChange(player);
                    PlayerAttributeEvent.GetInstance().OnCurrPointChange(player);
                    PlayerAttributeEvent.GetInstance().OnkillEnemyChange(player);
                    PlayerAttributeEvent.GetInstance().OnInvincibleChange(player);
                    PlayerAttributeEvent.GetInstance().OnCloakingChange(player);
                    PlayerAttributeEvent.GetInstance().OnAnchorageChange(player);
                    PlayerAttributeEvent.GetInstance().OnReverseChange(player);
                }
            }
            else
            {
                IxrilorCustom.Debug.Error("add a player is currplayer!!!");
            }
        }
        // Every successful push ends up in PlayerEnterInfoList, which GameInitEvent empties at the
        // start of each match.
        AddPlayerEnter(info);
    }

    /// <summary>
    /// 添加进入游戏
    /// </summary>
    /// <param name="_info"></param>
    private void AddPlayerEnter(oSERVER_ENTER_GAME_PUSH _info)
    {
        // Duplicates are not filtered, so a repeated push is stored twice.
        PlayerEnterInfoList.Add(_info);
        return;
    }

    /// <summary>
    /// Buff应用回调
    /// </summary>
    /// <param name="msg"></param>
    private void BuffApplyEvent(IExtensible msg)
    {
        // No code check here. During a match each target is handled separately; before the match
        // starts, the whole message is cached once.
        oSERVER_MSG_BUFF_APPLY_PUSH buff = (oSERVER_MSG_BUFF_APPLY_PUSH)msg;

        //如果游戏已经开始
        if (MainGameManager.GetInstance().IsGameStart)
        {
            //遍历对象列表
            foreach (long tarId in buff.targets)
            {
                // Found targets get the buff only while alive, and dead ones get nothing. Each
                // target missing from ObjectManager appends the same message again, so a push
                // whose two targets are both absent lands in buffApplyList twice.
                RoleBase tar;
                if (ObjectManager.GetInstance().GetRoleByUnitId(tarId, out tar))
                {
                    //如果对象还没死 
                    if (!tar.isDie)
                    {
                        //添加对象的buff效果
                        tar.AddBuffEffect(buff.objectid, buff.configid);
                    }
                }
                else
                {
                    //收到的buff应用环节先缓存,没有的话就忽略,默认应用次buff的机会没了
                    buffApplyList.Add(buff);
                }
            }
        }
        else
        {
            //目标列表对象没创建先做缓存
            buffApplyList.Add(buff);
        }
        return;
    }

    /// <summary>
    /// Buff移除回调
    /// </summary>
    /// <param name="msg"></param>
    private void BuffRemoveEvent(IExtensible msg)
    {
        // Mirrors BuffApplyEvent, but instead of caching the removal it strips target ids from
        // cached apply messages with the same objectid, so those cached applies no longer list
        // targets whose buff is already gone.
        oSERVER_MSG_BUFF_REMOVE_PUSH buff = (oSERVER_MSG_BUFF_REMOVE_PUSH)msg;
        //如果游戏已经开始
        if (MainGameManager.GetInstance().IsGameStart)
        {
            //遍历对象列表
            foreach (long tarId in buff.targets)
            {
                // Live targets have the buff stopped by its objectid. A missing target only has
                // its own id pruned from matching cached applies, and the other targets in the
                // push are handled on their own loop pass.
                RoleBase tar;
                if (ObjectManager.GetInstance().GetRoleByUnitId(tarId, out tar))
                {
                    //如果对象还没死
                    if (!tar.isDie)
                    {
                        //移除该Buff
                        tar.RemoveBuffStop(buff.objectid);
                    }
                }
                else
                {
                    //收到的buff移除回调环节先缓存buff等role初始化出来后使用,没有的话就一直存在
                    CheckBuffList(buff.objectid, tarId);
                }
            }
        }
        else
        {
            //目标列表对象没创建先做缓存
            CheckBuffList(buff);
        }
        return;
    }

    /// <summary>
    /// 检测buff列表
    /// </summary>
    /// <param name="Infoid">buff信息id</param>
    /// <param name="tarId">目标id</param>
    private void CheckBuffList(long Infoid, long tarId)
    {
        // Removing targets changes the cached messages in place.
        foreach (oSERVER_MSG_BUFF_APPLY_PUSH buff in buffApplyList)
        {
            // Only apply messages with the same buff objectid are touched. For example, a cached
            // apply for objectid 7 with targets {1,2} becomes {2} after a removal for target 1,
            // while cached applies for other objectids keep all their targets.
            if (buff.objectid == Infoid)
            {
                if (buff.targets.Contains(tarId))
                {
                    buff.targets.Remove(tarId);
                }
            }
        }
        return;
    }

    /// <summary>
    /// 检测buff列表
    /// </summary>
    /// <param name="info">混合包id</param>
    private void CheckBuffList(oSERVER_MSG_BUFF_REMOVE_PUSH info)
    {
        // Same pruning as the overload above, but for every target listed in the removal push. It
        // is used before the match starts, when no role is looked up at all. A cached apply left
        // with an empty target list stays in buffApplyList.
        foreach (oSERVER_MSG_BUFF_APPLY_PUSH buff in buffApplyList)
        {
            if (buff.objectid == info.objectid)
            {
                foreach (Int64 id in info.targets)
                {
                    if (buff.targets.Contains(id))
                    {
                        buff.targets.Remove(id);
                    }
                }
            }
        }
        return;
    }

    /// <summary>
    /// Activates the plot at the pushed X, Y position. Before the match starts, it queues a check
    /// that keeps waiting until IsGameStart turns true and then activates the plot.
    /// </summary>
    private void PlotTriggerEvent(IExtensible msg)
    {
        oSERVER_MSG_PLOT_TRIGGER_PUSH info = (oSERVER_MSG_PLOT_TRIGGER_PUSH)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }

        //如果游戏未开始 先缓存
        if (!MainGameManager.GetInstance().IsGameStart)
        {
            // The closure captures info, so the retry uses this push's PlotID and position. It
            // reports success only on the pass where the game has started, so earlier passes leave
            // the check pending.
            Action NextCheck = () =>
            {
                if (MainGameManager.GetInstance().IsGameStart)
                {
                    PlotActive(info);
                    MessageHandlerManager.Instance.EventCheckResult = true;
                }
            };
            MsgEventCheck _info = new MsgEventCheck(NextCheck, null);
            AddToMsgCheckEvent(_info);
        }
        else
        {
            PlotActive(info);
        }
        return;
    }

    /// <summary>
    /// Z is fixed at 0, so the plot is placed on the 2D plane from the pushed X and Y.
    /// </summary>
    private void PlotActive(oSERVER_MSG_PLOT_TRIGGER_PUSH _info)
    {
        PlotItemManager.GetInstance().PlotActive(_info.PlotID, new Vector3(_info.X, _info.Y, 0));
        return;
    }

    /// <summary>
    /// Triggers each plot listed by serial id. This happens at once if ObjectManager already has
    /// the item; otherwise a queued check waits for that item to appear.
    /// </summary>
    private void PlotTriggerFixedEvent(IExtensible msg)
    {
        oSERVER_MSG_PLOT_TRIGGER_FIXED_PUSH info = (oSERVER_MSG_PLOT_TRIGGER_FIXED_PUSH)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }
        foreach (Int64 _plotId in info.serial_id)
        {
            ItemBase props;
            if (ObjectManager.GetInstance().GetItemByUnitId(_plotId, out props))
            {
                PlotTrigger(_plotId);
            }
            else
            {
                // The foreach variable _plotId is captured fresh on each iteration, so several
                // missing plots each wait for their own item.
                Action NextCheck = () =>
                {
                    ItemBase _props;
                    if (ObjectManager.GetInstance().GetItemByUnitId(_plotId, out _props))
                    {
                        PlotTrigger(_props.serialID);
                        MessageHandlerManager.Instance.EventCheckResult = true;
                    }
                };
                MsgEventCheck _info = new MsgEventCheck(NextCheck, null);
                AddToMsgCheckEvent(_info);
            }
        }
    }

    /// <summary>
    /// Activates by serial id only, with no position. The trigger push above uses the PlotActive
    /// overload that takes a position instead.
    /// </summary>
    private void PlotTrigger(Int64 id)
    {
        PlotItemManager.GetInstance().PlotActive(id);
        return;
    }

    /// <summary>
    /// Applies the hit from plot PoltID to each role in info.Account. A role that has not been
    /// created yet gets its own queued check.
    /// </summary>
    private void PlotHitEvent(IExtensible msg)
    {
        oSERVER_MSG_PLOT_HIT_PUSH info = (oSERVER_MSG_PLOT_HIT_PUSH)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }

        Int32 _plotId = info.PoltID;
        for (int i = 0; i < info.Account.Count; i++)
        {
            // _roleId is declared inside the loop body, so each queued closure keeps its own role
            // id rather than reading the shared loop index i after the loop has moved on.
            Int64 _roleId = info.Account[i];
            RoleBase role;
            if (!ObjectManager.GetInstance().GetRoleByUnitId(_roleId, out role))
            {
                Action NextCheck = () =>
                {
                    RoleBase _role;
                    if (ObjectManager.GetInstance().GetRoleByUnitId(_roleId, out _role))
                    {
                        PlotHit(_roleId, _plotId);
                        MessageHandlerManager.Instance.EventCheckResult = true;
                    }
                };
                MsgEventCheck _info = new MsgEventCheck(NextCheck, null);
                AddToMsgCheckEvent(_info);
            }
            else
            {
                PlotHit(_roleId, _plotId);
            }
        }
    }

    /// <summary>
    /// Argument order flips here: PlotHitRole takes the plot id first and the role id second.
    /// </summary>
    private void PlotHit(Int64 _tarId, Int32 _plotId)
    {
        PlotItemManager.GetInstance().PlotHitRole(_plotId, _tarId);
        return;
    }

    /// <summary>
    /// 食物被吃掉回调
    /// </summary>
    /// <param name="msg"></param>
    private void FoodDevourEvent(IExtensible msg)
    {
        oSERVER_MSG_DEVOUR_FOOD_AWS info = (oSERVER_MSG_DEVOUR_FOOD_AWS)msg;
        RoleBase role;
        // This block runs before the code check, so the local player's trigger entry for this food
        // is reset even when the server rejects the eat. A zero serial id is only logged.
        if (info.Account == CoreDataManager.instance.CurrentPlayer.ID)
        {
            if (ObjectManager.GetInstance().GetRoleByUnitId(info.Account, out role))
            {
                if (info.FoodSerialID != 0)
                {
                    (role as PlayerRole).triggerCtrl.ResetTriggerDic(info.FoodSerialID);
                }
                else
                {
                    IxrilorCustom.Debug.Info("return the food serial id is : " + info.FoodSerialID);
                }
            }
        }

        // Logged for any player. For the local player, a zero id is logged twice: here and in the
        // block above.
        if (info.FoodSerialID == 0)
        {
            IxrilorCustom.Debug.Info("return the food serial id is : " + info.FoodSerialID);
        }

        // From here on, only successful eats are handled.
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }
        // Guidance step 14 is reported only when the eater is the local player.
        if (CoreDataManager.instance.IsCurrPlayer(info.Account))
        {
            DataStatisticsManager.GetInstance().GuidancePlayerMisson(14);
        }
        // The eater role has to exist before the food is consumed. The food item itself is looked
        // up later, in FoodDevour.
        RoleBase tarRole;
        //如果能正常获取目标角色
        if (ObjectManager.GetInstance().GetRoleByUnitId(info.Account, out tarRole))
        {
            //物体吃掉
            FoodDevour(info.FoodSerialID, info.Account);
        }
        else
        {
            // The retry waits for the eater role to appear and passes that role's serialID as the
            // eater.
            Action NextCheck = () =>
            {
                RoleBase _tarRole;
                if (ObjectManager.GetInstance().GetRoleByUnitId(info.Account, out _tarRole))
                {
                    FoodDevour(info.FoodSerialID, _tarRole.serialID);
                    MessageHandlerManager.Instance.EventCheckResult = true;
                }
            };
            // The fallback records the food serial id in DevourFoodList and skips ids that are
            // already there, so the same food is stored at most once.
            Action FinalAction = () =>
            {
                if (!DevourFoodList.Contains(info.FoodSerialID))
                {
                    DevourFoodList.Add(info.FoodSerialID);
                }
            };
            MsgEventCheck _info = new MsgEventCheck(NextCheck, FinalAction);
            AddToMsgCheckEvent(_info);
        }
    }

    /// <summary>
    /// 食物被吃掉
    /// </summary>
    /// <param name="foodId"></param>
    /// <param name="tar"></param>
    private void FoodDevour(Int64 foodId, Int64 tar)
    {
        // A food item missing from ObjectManager is ignored, so an eat for food that is not
        // present has no effect here.
        ItemBase item;
        if (ObjectManager.GetInstance().GetItemByUnitId(foodId, out item))
        {
            item.ItemBeAte(tar);
        }
    }

    /// <summary>
    /// 道具被捡起回调
    /// </summary>
    /// <param name="msg"></param>
    private void PropPickupEvent(IExtensible msg)
    {
        // Same flow as FoodDevourEvent, applied to props. The local player's trigger entry is
        // reset before the code check, guidance step 15 is reported for the local player, and a
        // missing picker role defers the pickup.
        oSERVER_MSG_PICKUP_ITEM_AWS info = (oSERVER_MSG_PICKUP_ITEM_AWS)msg;
        RoleBase role;
        if (info.Account == CoreDataManager.instance.CurrentPlayer.ID)
        {
            if (ObjectManager.GetInstance().GetRoleByUnitId(info.Account, out role))
            {
                if (info.ItemSerialID != 0)
                {
                    (role as PlayerRole).triggerCtrl.ResetTriggerDic(info.ItemSerialID);
                }
                else
                {
                    IxrilorCustom.Debug.Info("return the prop serial id is : " + info.ItemSerialID);
                }
            }
        }

        if (info.ItemSerialID == 0)
        {
            IxrilorCustom.Debug.Info("return the prop serial id is : " + info.ItemSerialID);
        }

        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }
        if (CoreDataManager.instance.IsCurrPlayer(info.Account))
        {
            DataStatisticsManager.GetInstance().GuidancePlayerMisson(15);
        }
        RoleBase tarRole;
        //如果能正常获取目标角色
        if (ObjectManager.GetInstance().GetRoleByUnitId(info.Account, out tarRole))
        {
            //道具捡起
            PickUpProp(info.ItemSerialID, info.Account);
        }
        else
        {
            // The retry waits for the picker role and then passes info.Account as the picker.
            Action NextCheck = () =>
            {
                RoleBase _tarRole;
                if (ObjectManager.GetInstance().GetRoleByUnitId(info.Account, out _tarRole))
                {
                    PickUpProp(info.ItemSerialID, info.Account);
                    MessageHandlerManager.Instance.EventCheckResult = true;
                }
            };
            // The fallback stores the prop serial id in PickUpPropList without duplicates, just as
            // the food path does with DevourFoodList.
            Action FinalAction = () =>
            {
                if (!PickUpPropList.Contains(info.ItemSerialID))
                {
                    PickUpPropList.Add(info.ItemSerialID);
                }
            };
            MsgEventCheck _info = new MsgEventCheck(NextCheck, FinalAction);
            AddToMsgCheckEvent(_info);
        }
    }

    /// <summary>
    /// 道具被捡起
    /// </summary>
    /// <param name="propId"></param>
    /// <param name="tar"></param>
    private void PickUpProp(Int64 propId, Int64 tar)
    {
        // Props go through the same ItemBeAte call as eaten food, and a prop missing from
        // ObjectManager is likewise ignored.
        ItemBase item;
        if (ObjectManager.GetInstance().GetItemByUnitId(propId, out item))
        {
            item.ItemBeAte(tar);
        }
    }

    /// <summary>
    /// 使用道具回调
    /// </summary>
    /// <param name="msg"></param>
    public void UsePropEvent(IExtensible msg)
    {
        // Public, unlike the other handlers. Each role in WhoID is hit by the same ItemID, either
        // at once or through a queued check for each missing role.
        oSERVER_MSG_USE_ITEM_AWS info = (oSERVER_MSG_USE_ITEM_AWS)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }

        foreach (Int64 _tar in info.WhoID)
        {
            RoleBase tarRole;
            if (ObjectManager.GetInstance().GetRoleByUnitId(_tar, out tarRole))
            {
                tarRole.BeItemHit(info.ItemID);
            }
            else
            {
                // _tar is the foreach variable and is captured per iteration, so each queued check
                // waits for its own role.
                Action NextCheck = () =>
                {
                    RoleBase _tarRole;
                    if (ObjectManager.GetInstance().GetRoleByUnitId(_tar, out _tarRole))
                    {
                        _tarRole.BeItemHit(info.ItemID);
                        MessageHandlerManager.Instance.EventCheckResult = true;
                    }
                };
                MsgEventCheck _info = new MsgEventCheck(NextCheck, null);
                AddToMsgCheckEvent(_info);
            }
        }
    }

    /// <summary>
    /// 服务器推送移动回调
    /// </summary>
    /// <param name="msg"></param>
    private void PointMovePushEvent(IExtensible msg)
    {
        // No game-start check and no deferral: a move push for a role that is not yet created is
        // dropped.
        oSERVER_MSG_POINT_MOVE_PUSH info = (oSERVER_MSG_POINT_MOVE_PUSH)msg;
        RoleBase role;
        if (ObjectManager.GetInstance().GetRoleByUnitId(info.id, out role))
        {
            // The stop point is set from the pushed x and y, with z left at 0, before MoveToTar is
            // called, so the move heads for this new point.
            role.SetMoveStopPos(new Vector3(info.pos.x, info.pos.y));
            role.MoveToTar();
        }
        return;
    }

    /// <summary>
    /// 移动推送回调
    /// </summary>
    /// <param name="msg"></param>
    private void MovePushEvent(IExtensible msg)
    {
        oSERVER_MSG_MOVE_PUSH info = (oSERVER_MSG_MOVE_PUSH)msg;
        RoleBase role;
        if (ObjectManager.GetInstance().GetRoleByUnitId(info.id, out role))
        {
            //移动类型
            if (info.type == eMove.start)
            {
                //设置角度和起点
                role.SetAngle(info.angle);
                role.SetMoveFrom(new Vector3(info.pos.x, info.pos.y));
                role.MoveWithAngle();
            }
            else if (info.type == eMove.stop)
            {
                //设置终点
                role.SetMoveStopPos(new Vector3(info.pos.x, info.pos.y));
                role.MoveToTar();
            }
            else if (info.type == eMove.rectify)
            {
                IxrilorCustom.Debug.Error("kai yeye shuo guo bu hui chuan zheg meiju de ! exm???");
            }
        }
        return;
    }

    /// <summary>
    /// 矫正位置回调
    /// </summary>
    /// <param name="msg"></param>
    private void FixPositionEvent(IExtensible msg)
    {
        // Corrections apply only during a started match and only to existing roles; otherwise they
        // are discarded. SetFixPos stores the point before FixMovePos is called.
        oSERVER_CORRECTED_POSITION_PUSH info = (oSERVER_CORRECTED_POSITION_PUSH)msg;
        RoleBase tarRole;
        if (MainGameManager.GetInstance().IsGameStart)
        {
            if (ObjectManager.GetInstance().GetRoleByUnitId(info.id, out tarRole))
            {
                tarRole.SetFixPos(new Vector3(info.pos.x, info.pos.y));
                tarRole.FixMovePos();
            }
        }
    }

    /// <summary>
    /// 敌人被吃掉回调
    /// </summary>
    /// <param name="msg"></param>
    private void EnemyBeAteEvent(IExtensible msg)
    {
        oSERVER_MSG_DEVOUR_ENEMY_AWS info = (oSERVER_MSG_DEVOUR_ENEMY_AWS)msg;
        // On a failed eat, only the case where the local player is the killer gets handling: the
        // victim role's inEat flag is cleared. Every other failure just logs and returns.
        if (info.code != (int)ErrorCode.SUCCESS)
        {
            IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code);
            if (info.KillAccount != CoreDataManager.instance.CurrentPlayer.ID)
            {
                IxrilorCustom.Debug.Info("return the KillAccount is not CurrPlayer, account is : " + info.KillAccount);
                return;
            }
            RoleBase roleTemp;
            if (ObjectManager.GetInstance().GetRoleByUnitId(info.KilledAccount, out roleTemp))
            {
                //取消从别人嘴里抢夺质量的状态
                roleTemp.inEat = false;
            }
            return;
        }
        // Guidance step 17 is reported when the local player is the one eaten.
        if (CoreDataManager.instance.IsCurrPlayer(info.KilledAccount))
        {
            DataStatisticsManager.GetInstance().GuidancePlayerMisson(17);
        }
        RoleBase tarRole;
        //如果能正常获取目标角色,直接处理,否则先做缓存
        if (ObjectManager.GetInstance().GetRoleByUnitId(info.KilledAccount, out tarRole))
        {
            //吃掉该对象
            EnemyBeAte(info.KillAccount, info.KilledAccount);
        }
        else
        {
            Action NextCheck = () =>
            {
                RoleBase _tarRole;
                if (ObjectManager.GetInstance().GetRoleByUnitId(info.KilledAccount, out _tarRole))
                {
                    EnemyBeAte(info.KillAccount, info.KilledAccount);
                    MessageHandlerManager.Instance.EventCheckResult = true;
                }
            };
            MsgEventCheck _info = new MsgEventCheck(NextCheck, null);
            AddToMsgCheckEvent(_info);
        }
    }

    /// <summary>
    /// 敌人被吃掉
    /// </summary>
    /// <param name="killAccount"></param>
    /// <param name="killedAccount"></param>
    private void EnemyBeAte(Int64 killAccount, Int64 killedAccount)
    {
        //被吃掉的角色死亡
        RoleBase killedRole;
        // BeAte is applied to the victim before Eat is applied to the killer.
        if (ObjectManager.GetInstance().GetRoleByUnitId(killedAccount, out killedRole))
        {
            killedRole.BeAte(killAccount);
        }
        //吃人者吃到东西
        RoleBase killRole;
        if (ObjectManager.GetInstance().GetRoleByUnitId(killAccount, out killRole))
        {
            killRole.Eat(killedAccount);
            // When the local role is the killer and the victim was its tracked enemy, the tracked
            // enemy is reset to -1.
            if (MainGameManager.GetInstance().CurrRole != null && MainGameManager.GetInstance().CurrRole.serialID == killRole.serialID)
            {
                if (MainGameManager.GetInstance().IsMyEnemy(killedRole.serialID))
                {
                    MainGameManager.GetInstance().SetMyEnemy(-1);
                }
            }
        }
        // Kill info is shown in the main game window when its script is available. Both ids are
        // cast from Int64 to int for display.
        if (UICenterMasterManager.Instance != null)
        {
            UIMainGame script = UICenterMasterManager.Instance.GetGameWindowScript<UIMainGame>(WindowID.WindowID_MainGame);
            if (script != null)
            {
                script.ShowKillInfo((int)killAccount, (int)killedAccount);
            }
        }

    }

    /// <summary>
    /// 道具刷新回调
    /// </summary>
    /// <param name="msg"></param>
    private void PropReflashEvent(IExtensible msg)
    {
        // A (0,0) position is logged as an error, but the prop is still created there.
        oSERVER_MSG_REFURBISH_ITEM_PUSH info = (oSERVER_MSG_REFURBISH_ITEM_PUSH)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }
        if (info.X == 0 && info.Y == 0)
        {
            IxrilorCustom.Debug.Error("get item pos is  (0,0,0), id is " + info.ItemSerialID);
        }
        // Before the match starts, creation waits in a queued check. Its fallback appends the
        // whole push to ReflashPropList, with no duplicate check, unlike the serial id lists.
        if (MainGameManager.GetInstance().IsGameStart)
        {
            CreateObjCenter.GetInstance().ReflashProp(info.ItemSerialID, info.ItemID, new Vector3(info.X, info.Y));
        }
        else
        {
            Action NextCheck = () =>
            {
                if (MainGameManager.GetInstance().IsGameStart)
                {
                    CreateObjCenter.GetInstance().ReflashProp(info.ItemSerialID, info.ItemID, new Vector3(info.X, info.Y));
                    MessageHandlerManager.Instance.EventCheckResult = true;
                }
            };
            Action FinalAction = () =>
            {
                ReflashPropList.Add(info);
            };
            MsgEventCheck _info = new MsgEventCheck(NextCheck, FinalAction);
            AddToMsgCheckEvent(_info);
        }
    }

    /// <summary>
    /// 食物刷新
    /// </summary>
    /// <param name="msg"></param>
    private void FoodReflashEvent(IExtensible msg)
    {
        // Creates the food with its serial id and config FoodID at X, Y, or defers creation until
        // the match starts.
        oSERVER_MSG_REFURBISH_FOOD_PUSH info = (oSERVER_MSG_REFURBISH_FOOD_PUSH)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }

        //如果游戏已经开始
        if (MainGameManager.GetInstance().IsGameStart)
        {
            //在X Y的位置创建一个配置为iFoodID的食物
            CreateObjCenter.GetInstance().ReflashFood(info.FoodSerialID, info.FoodID, new Vector3(info.X, info.Y));
        }
        else
        {
            // Mirrors PropReflashEvent: the retry creates the food once IsGameStart is true, and
            // the fallback keeps the whole push in ReflashFoodList.
            Action NextCheck = () =>
            {
                if (MainGameManager.GetInstance().IsGameStart)
                {
                    CreateObjCenter.GetInstance().ReflashFood(info.FoodSerialID, info.FoodID, new Vector3(info.X, info.Y));
                    MessageHandlerManager.Instance.EventCheckResult = true;
                }
            };
            Action FinalAction = () =>
            {
                ReflashFoodList.Add(info);
            };
            MsgEventCheck _info = new MsgEventCheck(NextCheck, FinalAction);
            AddToMsgCheckEvent(_info);
        }
    }

    /// <summary>
    /// 请求重生回调
    /// </summary>
    /// <param name="msg"></param>
    private void RoleReflashEvent(IExtensible msg)
    {
        // A revive for the local player changes the relive count whether or not the match has
        // started. The role is recreated at X, Y only during a started match; otherwise the revive
        // position is dropped.
        oSERVER_MSG_PLAYER_REVIVE_AWS info = (oSERVER_MSG_PLAYER_REVIVE_AWS)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }

        //如果是当前玩家
        if (CoreDataManager.instance.IsCurrPlayer(info.Account))
        {
            //重置复活次数
            MainGameManager.GetInstance().ChangeReliveTimes();
        }

        if (MainGameManager.GetInstance().IsGameStart)
        {
            //在X Y的位置创建Role
            CreateObjCenter.GetInstance().ReflashRole(info.Account, new Vector3(info.X, info.Y));
        }
        return;
    }

    /// <summary>
    /// 收到玩家表情回调
    /// </summary>
    /// <param name="msg"></param>
    private void PlayerGifEvent(IExtensible msg)
    {
        // The emote is shown only when the role exists, has an objTran, and that transform has no
        // parent. Any other case gets nothing.
        oSERVER_MSG_PLAYER_GIF_AWS info = (oSERVER_MSG_PLAYER_GIF_AWS)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }
        RoleBase _role;
        if (ObjectManager.GetInstance().GetRoleByUnitId(info.Account, out _role) && _role.objTran != null && _role.objTran.parent == null)
        {
            _role.SetChatImage(info.GifID);
        }
        return;
    }

    /// <summary>
    /// 收到签到信息回调
    /// </summary>
    /// <param name="msg"></param>
    private void PlayerSignEvent(IExtensible msg)
    {
        // Sign-in success is signalled by either SIGN_SUCCESS or SIGN_EXTRAL_SUCCESS. Any other
        // code is ignored without a log.
        oSERVER_MSG_SIGN_AWS info = (oSERVER_MSG_SIGN_AWS)msg;
        if (info.code == (int)ErrorCode.SIGN_SUCCESS || info.code == (int)ErrorCode.SIGN_EXTRAL_SUCCESS)
        {
            if (UICenterMasterManager.Instance != null)
            {
                UISignIn script = UICenterMasterManager.Instance.GetGameWindowScript<UISignIn>(WindowID.WindowID_SignIn);
                if (script != null)
                {
                    script.SignInSuccess();
                }
            }
        }
    }

    /// <summary>
    /// 任务领奖回复
    /// </summary>
    /// <param name="msg"></param>
    private void TaskRewardEvent(IExtensible msg)
    {
        // Lobby replies from here follow one pattern: log and stop on a failed code, then hand the
        // message to the matching window script if GetGameWindowScript returns one.
        oSERVER_MSG_TASK_REWARD_AWS info = (oSERVER_MSG_TASK_REWARD_AWS)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }
        UITask script = UICenterMasterManager.Instance.GetGameWindowScript<UITask>(WindowID.WindowID_Task);
        if (script != null)
        {
            script.RewardSuccess(info);
        }
    }

    /// <summary>
    /// 打开邮件回复
    /// </summary>
    /// <param name="msg"></param>
    private void MailOpenEvent(IExtensible msg)
    {
        // Only MailID is passed on to the mail window, not the whole reply.
        oSERVER_MSG_MAIL_OPEN_AWS info = (oSERVER_MSG_MAIL_OPEN_AWS)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }
        UIMail script = UICenterMasterManager.Instance.GetGameWindowScript<UIMail>(WindowID.WindowID_Mail);
        if (script != null)
        {
            script.OpenMailSuccess(info.MailID);
        }
    }

    /// <summary>
    /// 赛季奖励领取回复
    /// </summary>
    /// <param name="msg"></param>
    private void SeasonRewardEvent(IExtensible msg)
    {
        oSERVER_MSG_LADDER_REWARD_AWS info = (oSERVER_MSG_LADDER_REWARD_AWS)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }
        UISeasonSettlement script = UICenterMasterManager.Instance.GetGameWindowScript<UISeasonSettlement>(WindowID.WindowID_SeasonSettlement);
        if (script != null)
        {
            script.ReceiveSuccess(info);
        }
    }

    /// <summary>
    /// 购买怪兽回复
    /// </summary>
    /// <param name="msg"></param>
    private void BuyMonsterEvent(IExtensible msg)
    {
        // Buying a monster, selecting one, changing a skin and buying a skin all report to the
        // same monsters window, each through its own method.
        oSERVER_MSG_BUY_MONSTER_AWS info = (oSERVER_MSG_BUY_MONSTER_AWS)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }
        UIMonsters script = UICenterMasterManager.Instance.GetGameWindowScript<UIMonsters>(WindowID.WindowID_Monsters);
        if (script != null)
        {
            script.GetMonsterAws(info);
        }
    }

    /// <summary>
    /// 选择怪兽回复
    /// </summary>
    /// <param name="msg"></param>
    private void SelectMonsterEvent(IExtensible msg)
    {
        oSERVER_MSG_SELECT_MONSTER_AWS info = (oSERVER_MSG_SELECT_MONSTER_AWS)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }
        UIMonsters script = UICenterMasterManager.Instance.GetGameWindowScript<UIMonsters>(WindowID.WindowID_Monsters);
        if (script != null)
        {
            script.SetCurrMonsterAws(info);
        }
    }

    /// <summary>
    /// 更换皮肤回复
    /// </summary>
    /// <param name="msg"></param>
    private void ChangeSkinEvent(IExtensible msg)
    {
        oSERVER_MSG_CHANGE_SKIN_AWS info = (oSERVER_MSG_CHANGE_SKIN_AWS)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }
        UIMonsters script = UICenterMasterManager.Instance.GetGameWindowScript<UIMonsters>(WindowID.WindowID_Monsters);
        if (script != null)
        {
            script.SetSkinAws(info);
        }
    }

    /// <summary>
    /// 购买皮肤回复
    /// </summary>
    /// <param name="msg"></param>
    private void BuySkinEvent(IExtensible msg)
    {
        oSERVER_MSG_BUY_SKIN_AWS info = (oSERVER_MSG_BUY_SKIN_AWS)msg;
        if (info.code != (int)ErrorCode.SUCCESS) { IxrilorCustom.Debug.Log("err ! err code is : " + (ErrorCode)info.code); return; }
        UIMonsters script = UICenterMasterManager.Instance.GetGameWindowScript<UIMonsters>(WindowID.WindowID_Monsters);
        if (script != null)
        {
            script.BuyMonsterSkinAws(info);
        }
    }

    /// <summary>
    /// 收到游戏结束封包回调
    /// </summary>
    /// <param name="msg"></param>
    private void GameSettleEvent(IExtensible msg)
    {
        // No code check: every settlement push clears the voice queue, stores both reward lists
        // from the message and ends the match.
        oSERVER_GAME_SETTLEMENT_PUSH info = (oSERVER_GAME_SETTLEMENT_PUSH)msg;

        //清理voice播放
        InitVoiceList();
        //团队积分榜奖励
        TeamBattleRewardList = info.team_settlement;
        //单个积分榜奖励
        SingleBattleRewardList = info.BattleRewards;
        if (UICenterMasterManager.Instance != null)
        {
            UIGradeSettlement script = UICenterMasterManager.Instance.GetGameWindowScript<UIGradeSettlement>(WindowID.WindowID_GradeSettlement);
            if (script != null)
            {

            }
        }
        //设置重连标志位为false
        MainGameManager.GetInstance().isReconnect = false;
        // Reconnect is cleared before the analytics below, so the next GameInitEvent counts as a
        // fresh start. The end counters work like the start ones and stop at 3, but the scene is
        // read from CoreDataManager.EnterGameInfo. The first melee end reports guidance step 19.
        if (PlayerUmengData.GetInstance().EndSingleGameCount < 3 && CoreStaticData.GetInstance().sceneDic[CoreDataManager.instance.EnterGameInfo.scene_config_id].match_type == (int)eMatchType.match_type_melee)
        {
            PlayerUmengData.GetInstance().EndSingleGameCount += 1;
            if (PlayerUmengData.GetInstance().EndSingleGameCount == 1)
            {
                DataStatisticsManager.GetInstance().GuidancePlayerMisson(19);
            }
            if (PlayerUmengData.GetInstance().EndSingleGameCount == 2)
            {
                DataStatisticsManager.GetInstance().SecendGameEnd(CoreDataManager.instance.CurrentPlayer.ID, (monster.eMatchType)CoreStaticData.GetInstance().sceneDic[CoreDataManager.instance.EnterGameInfo.scene_config_id].match_type);
            }
            if (PlayerUmengData.GetInstance().EndSingleGameCount == 3)
            {
                DataStatisticsManager.GetInstance().ThirdGameEnd(CoreDataManager.instance.CurrentPlayer.ID, (monster.eMatchType)CoreStaticData.GetInstance().sceneDic[CoreDataManager.instance.EnterGameInfo.scene_config_id].match_type);
            }
        }
        // Team ends use their own counter with the same cap, and the first one reports
        // FirstGameEnd.
        if (PlayerUmengData.GetInstance().EndTeamGameCount < 3 && CoreStaticData.GetInstance().sceneDic[CoreDataManager.instance.EnterGameInfo.scene_config_id].match_type == (int)eMatchType.match_type_team)
        {
            PlayerUmengData.GetInstance().EndTeamGameCount += 1;
            if (PlayerUmengData.GetInstance().EndTeamGameCount == 1)
            {
                DataStatisticsManager.GetInstance().FirstGameEnd(CoreDataManager.instance.CurrentPlayer.ID, (monster.eMatchType)CoreStaticData.GetInstance().sceneDic[CoreDataManager.instance.EnterGameInfo.scene_config_id].match_type);
            }
            if (PlayerUmengData.GetInstance().EndTeamGameCount == 2)
            {
                DataStatisticsManager.GetInstance().SecendGameEnd(CoreDataManager.instance.CurrentPlayer.ID, (monster.eMatchType)CoreStaticData.GetInstance().sceneDic[CoreDataManager.instance.EnterGameInfo.scene_config_id].match_type);
            }
            if (PlayerUmengData.GetInstance().EndTeamGameCount == 3)
            {
                DataStatisticsManager.GetInstance().ThirdGameEnd(CoreDataManager.instance.CurrentPlayer.ID, (monster.eMatchType)CoreStaticData.GetInstance().sceneDic[CoreDataManager.instance.EnterGameInfo.scene_config_id].match_type);
            }
        }
        // OverGame is called last, after the rewards are stored and the analytics are sent.
        MainGameManager.GetInstance().OverGame();
    }

    /// <summary>
    /// 推送回调
    /// </summary>
    private void VoicePushEvent(IExtensible msg)
    {
        // Pushes arriving outside a started match are dropped. In-match pushes queue in arrival
        // order for PlayVoiceList.
        oSERVER_MSG_BATTLE_VOICE_PUSH info = msg as oSERVER_MSG_BATTLE_VOICE_PUSH;
        if (MainGameManager.GetInstance().IsGameStart)
        {
            playerVoiceList.Add(info);            
        }
    }

    /// <summary>
    /// Plays and removes one queued voice per call, oldest first, and does nothing when the queue
    /// is empty. Callers have to invoke it repeatedly to drain the queue.
    /// </summary>
    public void PlayVoiceList()
    {
        //播放队列第一个
        if (playerVoiceList.Count > 0)
        {
            SpeakManager.GetInstance().PlayRecordRequest(playerVoiceList[0].account, playerVoiceList[0].content);
            //移除
            playerVoiceList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Called at match init and at settlement. It clears SpeakManager's playing flag together with
    /// the queue, so no voice from an earlier match plays.
    /// </summary>
    private void InitVoiceList()
    {
        //清理播放
        SpeakManager.GetInstance().isInVoicePlaying = false;
        //清除队列
        playerVoiceList.Clear();
    }

    /// <summary>
    /// buff间隔时间内不挂
    /// </summary>
    /// <param name="msg"></param>
    private void BuffImmunePush(IExtensible msg)
    {
        // Shows text entry 1631 from static data as a pop label on the role, but only during a
        // started match and only if the role exists. No buff is added or removed here.
        oSERVER_MSG_BUFF_IMMUNE_PUSH info = msg as oSERVER_MSG_BUFF_IMMUNE_PUSH;
        RoleBase role;
        if (MainGameManager.GetInstance().IsGameStart && ObjectManager.GetInstance().GetRoleByUnitId(info.Account, out role))
        {
            role.SetPopLabel(CoreStaticData.GetInstance().GetText(1631));
        }
    }
}
