/*
 * Keeps the client's copy of server state and sends the game's requests. Each MessageHandler
 * method decodes a protobuf stream and hands the message back through msgBase. Many handlers also
 * cache the message or fold it into state held here: the current player, other players, monster
 * cards, skins, mail and tasks. The private helpers edit the lists inside those cached messages in
 * place, so the public properties show later pushes too. Login runs in a fixed order: a gate push
 * causes a disconnect whose callback connects to the gateway, then the character info push sets
 * the current player and starts the heartbeat. The heartbeat reply gives the ping and the clock
 * offset that GetServerTick uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using IxrilorCustom;
using tframework;
using UnityEngine;
using UIFrameWork;
using monster;
using Debug = IxrilorCustom.Debug;

/**
 * 核心数据管理 监听协议
 */
public class CoreDataManager : MessageHandlerController
{
    /// <summary>
    /// 网关
    /// </summary>
    private oSFPID_GATE_INFO_PUSH m_gateInfo;
    /// <summary>
    /// Null until the first gate push arrives; ConnectLoginServer reads its ip and port when it
    /// reconnects.
    /// </summary>
    public oSFPID_GATE_INFO_PUSH GateInfo
    {
        get
        {
            return m_gateInfo;
        }
    }


    /// <summary>
    /// 登陆服详细信息
    /// </summary>
    private oSFPID_LOGIN_AWS m_login_aws;
    /// <summary>
    /// Latest login reply. SendRepairLogin reads its rapidtoken, so that call needs this reply to
    /// have arrived first.
    /// </summary>
    public oSFPID_LOGIN_AWS Login_Aws
    {
        get { return m_login_aws; }
    }


    /// <summary>
    /// Set true only when the character info push reports that the account has no character;
    /// nothing in this class sets it back to false.
    /// </summary>
    public bool isNewPlayer = false;


    /// <summary>
    /// 每日签到
    /// </summary>
    public bool IsSigned = false;


    /// <summary>
    /// Holds the task list from the last full push. UpdateTask, ChangeTaskFlag and ResetDailyTask
    /// edit its entries in place and never replace it.
    /// </summary>
    private oSERVER_MSG_TASK_LIST_PUSH m_taskListInfo;//任务列表信息

    /// <summary>
    /// 时区校正值
    /// </summary>
    public long CurrTimeZoneValue = 0;

    /// <summary>
    /// AddMonster and SetCurrSkin edit the CardInfo list of this cached push in place, so
    /// MonsterInfo also shows cards gained after it arrived.
    /// </summary>
    private oSERVER_MSG_CARD_INFO_PUSH m_monsterInfo;//怪兽信息
    /// <summary>
    /// AddMonsterSkin appends to the SkinInfo list of this cached push; a new skin info push
    /// replaces the whole object.
    /// </summary>
    private oSERVER_MSG_SKIN_INFO_PUSH m_monsterSkin;//怪兽皮肤
    /// <summary>
    /// OpenMail, DeleteMail and NewMail edit this cached list, so GetUnreadMailCount reflects them
    /// until the next full mail push.
    /// </summary>
    private oSERVER_MSG_MAIL_LIST_PUSH m_mailInfo;//邮件列表
    /// <summary>
    /// Server time from the last character info push. It is not advanced locally; GetServerTick
    /// gives the running server clock.
    /// </summary>
    private long m_currServerTime = 0;
    private oSERVER_ENTER_GAME_AWS m_EnterGameInfo;//进入游戏
    private oSERVER_GAME_SETTLEMENT_PUSH m_gameSettlement;//结算
    /// <summary>
    /// Server milliseconds between the two latest SendPlayerMove calls; lastFixTick holds the
    /// server tick taken at the end of the latest call.
    /// </summary>
    public long fixPosTick = 0;//坐标计算时间戳
    public long lastFixTick = 0;

    /// <summary>
    /// Also registered in m_NetObjectDic under its id, but never in m_PlayerDic or m_netPlayerList.
    /// </summary>
    private NetPLAYER m_CurrentPlayer;//当前角色
    /// <summary>
    /// Keyed by object id and holding the current player as well as the other players, so one
    /// attribute sync path reaches both.
    /// </summary>
    private Dictionary<long, NetObject> m_NetObjectDic = new Dictionary<long, NetObject>();//所有网络对象
    /// <summary>
    /// Other players only; kept in step with m_netPlayerList and with their entries in
    /// m_NetObjectDic.
    /// </summary>
    private Dictionary<long, NetPLAYER> m_PlayerDic = new Dictionary<long, NetPLAYER>();//其他角色
    /// <summary>
    /// Same players as m_PlayerDic, kept as a list so GetAllPlayers can copy them in order of
    /// arrival.
    /// </summary>
    private List<NetPLAYER> m_netPlayerList = new List<NetPLAYER>();
    /// <summary>
    /// Scratch list returned by GetAllPlayers and reused on each call.
    /// </summary>
    private List<NetPLAYER> m_allPlayers = new List<NetPLAYER>();

    #region Singleton
    /// <summary>
    /// Set in Awake; if more than one component runs Awake, the last one to run is the one held
    /// here.
    /// </summary>
    public static CoreDataManager instance = null;
    public static bool IsInstanced { get { return instance != null; } }

    /// <summary>
    /// Turned true only when a character info push carries player data; nothing in this class
    /// resets it.
    /// </summary>
    public static bool LoginSuccess = false;
    #endregion
    public void Awake()
    {
        instance = this;
    }



    /// <summary>
    /// 处理连接网关服务器--消息
    /// </summary>
    /// <param name="_ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(SFPID.SFPID_GATE_INFO_PUSH)]
    public void HandleGateInfoPush(MemoryStream _ms, out IExtensible msgBase)
    {
        // Kept so ConnectLoginServer can read the gateway ip and port once the current link has
        // closed.
        oSFPID_GATE_INFO_PUSH msg = Serializer.Deserialize<oSFPID_GATE_INFO_PUSH>(_ms);
        // Every handler passes the decoded message out through msgBase as well as doing its own
        // work with it.
        msgBase = msg;
        this.m_gateInfo = msg;
        Debug.Info("负载均衡服务器返回");

        //在均衡服务器断开之后再连接到返回的 网关
        NetWorkManager.instance.OnEvtDisconnect = ConnectLoginServer;
        Debug.Log("<color=#00F4FFFF>均衡服务器断开，准备连接网关:" + m_gateInfo.info.ip + ":" + m_gateInfo.info.port + "</color>");
        // The callback is assigned before this call so that closing the link runs
        // ConnectLoginServer. Because it is assigned with =, it replaces any disconnect handler
        // set before it.
        NetWorkManager.instance.DisConnected();
    }

    /// <summary>
    /// 用户登录之后回调
    /// </summary>
    /// <param name="_ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(SFPID.SFPID_LOGIN_AWS)]
    public void HandleLoginAws(MemoryStream _ms, out IExtensible msgBase)
    {
        oSFPID_LOGIN_AWS msg = Serializer.Deserialize<oSFPID_LOGIN_AWS>(_ms);
        msgBase = msg;
        // Replaced on every login reply; the rapidtoken later used by SendRepairLogin comes from
        // the latest one.
        this.m_login_aws = msg;
    }




    /// <summary>
    /// 怪兽属性同步
    /// </summary>
    /// <param name="_ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(SFPID.SFPID_ATTR_SYNC)]
    public void AttributeHandler(MemoryStream ms, out IExtensible msgBase)
    {
        var msg = Serializer.Deserialize<oSFPID_ATTR_SYNC>(ms);
        msgBase = msg;
        // The object id is looked up in m_NetObjectDic, so a sync for the current player and a
        // sync for another player take the same path.
        if (m_NetObjectDic.ContainsKey(msg.obj.id))
        {
            for (var i = 0; i < msg.obj.attrs.Count; i++)
            {
                // Each pair goes through SetAttr, which only overwrites attribute ids the object
                // already has; any new id in the sync is dropped.
                m_NetObjectDic[msg.obj.id].SetAttr(msg.obj.attrs[i]);
            }
        }
        else
        {
            // An unknown object id drops the whole sync after logging it; no object is created for
            // it.
            Debug.Error("cont find attr obj from " + msg.obj.id);
        }
    }



    /// <summary>
    /// One request object is reused for every heartbeat; each send only replaces its sync field.
    /// </summary>
    private oCFPID_TICK_SYNC_REQ m_HeartBeatReq = new oCFPID_TICK_SYNC_REQ();//心跳请求
    /// <summary>
    /// Round trip of the latest heartbeat in milliseconds; 0 until the first reply arrives.
    /// </summary>
    private long m_Ping;//延时 
    /// <summary>
    /// Local tick minus the server tick; GetServerTick subtracts it from the local clock.
    /// </summary>
    private long m_ClientServerTickDiff;//客户端与服务器时间差


    /// <summary>
    /// 主循环里请求心跳
    /// </summary>
    public void SendHeartBeatReq()
    {
        // The local send time goes out in client_tick, and HandleTickSyncAws reads that field back
        // from the reply as the moment the request left.
        m_HeartBeatReq.sync = new oTickSync() { client_tick = GetLocalTick() };
        NetWorkManager.instance.SendMessage((int)CFPID.CFPID_TICK_SYNC_REQ, m_HeartBeatReq);
    }


    /// <summary>
    /// 收到服务器回应的时间更新本地数据的时间
    /// </summary>
    [MessageHandler(SFPID.SFPID_TICK_SYNC_AWS)]
    public void HandleTickSyncAws(MemoryStream ms, out IExtensible msgBase)
    {
        var msg = Serializer.Deserialize<oSFPID_TICK_SYNC_AWS>(ms);
        msgBase = msg;
        // Round trip = now minus the echoed send time. Example: sent at 1,000, reply handled at
        // 1,100, so m_Ping is 100.
        m_Ping = GetLocalTick() - msg.sync.client_tick;
        // Assumes the server stamped server_tick halfway through the round trip. Example: now
        // 1,100, ping 100, server_tick 5,000 gives 1,100 − 50 − 5,000 = −3,950, so GetServerTick
        // adds 3,950 to the local tick.
        m_ClientServerTickDiff = GetLocalTick() - m_Ping / 2L - msg.sync.server_tick;
    }


    /// <summary>
    /// 连接网络
    /// </summary>
    private void ConnectLoginServer()
    {
        Debug.Log("<color=#00F4FFFF>网关信息已获取，可以连接....</color>");
        // Reads the gate push stored by HandleGateInfoPush; this only runs as that handler's
        // disconnect callback.
        NetWorkManager.instance.ip = m_gateInfo.info.ip;
        NetWorkManager.instance.port = m_gateInfo.info.port;
        // The ip and port must be set before Connect, since they are copied from the gate push
        // only here.
        NetWorkManager.instance.Connect();
        //清除委托
        NetWorkManager.instance.OnEvtDisconnect -= ConnectLoginServer;
        // The callback has been removed by now, so later disconnects do not reconnect to the
        // gateway or load this scene again.
        AppInit.instance.LoadScene("MainMenu");
    }


    /// <summary>
    /// 重连注册
    /// </summary>
    public void SendRepairLogin()
    {
        var req = new oCFPID_RAPID_LOGIN_REQ();
        // Reuses the token from the stored login reply, so HandleLoginAws must have run before
        // this is called.
        req.rapidtoken = m_login_aws.rapidtoken;
        NetWorkManager.instance.SendMessage((int)CFPID.CFPID_RAPID_LOGIN_REQ, req);
    }



    /// <summary>
    /// 2017年07月07日 注册用户登录
    /// </summary>
    public void SendLoginMsg()
    {
        // When ClientReqCheck rejects the request id, nothing is registered or sent, and the
        // caller gets no signal.
        if (!MessageHandlerManager.Instance.ClientReqCheck((int)(CFPID.CFPID_LOGIN_REQ)))
        {
            return;
        }


        // The reply registered for this request is the character info push, not a login reply;
        // login completes in HandleCharacterInfoPush.
        MessageHandlerManager.Instance.AddServerAwsCheck((int)CFPID.CFPID_LOGIN_REQ, (int)ServerProtoID.SERVER_MSG_CHARACTER_INFO_PUSH);//登陆回复,角色信息

        oCFPID_LOGIN_REQ _msg = new oCFPID_LOGIN_REQ();
        // Uses the Unity device identifier as the account guid, so the same device sends the same
        // guid at each login.
        _msg.guid = SystemInfo.deviceUniqueIdentifier;
        _msg.platform = ePlatform.ePlatform_Default;
        Debug.Info(_msg.guid);
        NetWorkManager.instance.SendMessage((int)CFPID.CFPID_LOGIN_REQ, _msg);
    }

    /// <summary>
    /// 发送创建角色信息
    /// </summary>
    /// <param name="_name"></param>
    public void SendCreatPlayer(string _name)
    {
        // Sent without the ClientReqCheck gate or a registered reply, unlike the login request.
        oCLIENT_MSG_CREATE_PLAYER_REQ msg = new oCLIENT_MSG_CREATE_PLAYER_REQ();
        msg.name = _name;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_CREATE_PLAYER_REQ, msg);
    }



    /// <summary>
    /// 任务列表
    /// </summary>
    public oSERVER_MSG_TASK_LIST_PUSH taskListInfo
    {
        get
        {
            return m_taskListInfo;
        }
    }



    /// <summary>
    /// 怪兽列
    /// </summary>
    public int CurrMonsterId
    {
        get
        {
            // Returns monsterid only if there is a current player, its monsterid is nonzero, and
            // CoreStaticData has that id. Every other path logs an error and returns 0, so 0 means
            // no usable monster.
            if (CurrentPlayer != null)
            {
                if (CurrentPlayer.monsterid != 0)
                {
                    if (CoreStaticData.GetInstance().monsterDic.ContainsKey(CurrentPlayer.monsterid))
                    {
                        return CurrentPlayer.monsterid;
                    }
                    else
                    {
                        Debug.Error("currentPlayer's curr monster is not in dic !!! id is : " + CurrentPlayer.monsterid);
                        return 0;
                    }
                }
                else
                {
                    Debug.Error("currentPlayer's curr monster id is : " + CurrentPlayer.monsterid);
                    return 0;
                }
            }
            else
            {
                Debug.Error("currentPlayer is not exit !!!");
                return 0;
            }
        }
    }

    /// <summary>
    /// 皮肤
    /// </summary>
    public int CurrMonsterSkin
    {
        get
        {
            // Example: CurrMonsterId 3 and cards {1 with skin 10, 3 with skin 31} give 31. A null
            // MonsterInfo or a zero monster id logs and returns 0.
            if (MonsterInfo != null)
            {
                if (CurrMonsterId != 0)
                {
                    foreach (oCardInfo monster in MonsterInfo.CardInfo)
                    {
                        // CurrMonsterId is evaluated again on each pass of the loop, which repeats
                        // its checks each time.
                        if (monster.CardID == CurrMonsterId)
                        {
                            return monster.SkinID;
                        }
                    }
                }
                else
                {
                    Debug.Error("monster is not in the list,id is " + CurrMonsterId);
                    return 0;
                }
            }
            else
            {
                Debug.Error("MonsterInfo is null ");
                return 0;
            }
            // Reached when no owned card matches the current monster id; this case gives 0 without
            // logging.
            return 0;
        }
    }



    /// <summary>
    /// 怪兽列表信息
    /// </summary>
    public oSERVER_MSG_CARD_INFO_PUSH MonsterInfo
    {
        get
        {
            return m_monsterInfo;
        }
    }


    /// <summary>
    /// 怪兽皮肤信息
    /// </summary>
    public oSERVER_MSG_SKIN_INFO_PUSH MonsterSkinInfo
    {
        get
        {
            return m_monsterSkin;
        }
    }


    /// <summary>
    /// 邮件信息
    /// </summary>
    public oSERVER_MSG_MAIL_LIST_PUSH mailInfo
    {
        get
        {
            return m_mailInfo;
        }
    }



    /// <summary>
    /// 当前服务器时间戳
    /// </summary>
    public long CurrServerTime
    {
        get { return m_currServerTime;  }
    }


    /// <summary>
    /// 角色信息
    /// </summary>
    /// <param name="_ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_CHARACTER_INFO_PUSH)]
    public void HandleCharacterInfoPush(MemoryStream _ms, out IExtensible msgBase)
    {
        oSERVER_MSG_CHARACTER_INFO_PUSH msg = Serializer.Deserialize<oSERVER_MSG_CHARACTER_INFO_PUSH>(_ms);
        msgBase = msg;
        // Stored before the code check, so a push for an account with no character still updates
        // CurrServerTime.
        this.m_currServerTime = msg.ServerTime;
         
        // The account has no character yet. No current player is set, LoginSuccess stays false and
        // no heartbeat starts.
        if (msg.code == (int)CharacterInfoErrorCode.CHA_INFO_NO_CHA)
        {
            isNewPlayer = true;

            // Clears every PlayerPrefs key of the app before the new account starts, not only keys
            // tied to one player.
            NewPlayerEvent();
        }
        else
        {
            // Without player data the handler returns early; LoginSuccess stays false and no
            // heartbeat is sent.
            if (msg.player == null)
            {
                UnityEngine.Debug.Log("cont have player info...");
                return;
            }

            // The heartbeat is sent before the current player is set because it needs only the
            // clocks; its reply corrects GetServerTick.
            LoginSuccess = true;
            instance.SendHeartBeatReq();
            // Builds the NetPLAYER and registers it in NetObjectDic, so later attribute syncs for
            // this id update it.
            this.SetCurrPlayer(msg.player.id, msg.player);

            if (CurrentPlayer != null)
            {
                //将时区转换为毫秒值
                CurrTimeZoneValue = CurrentPlayer.timezone * 60 * 60 * 1000;

                // signlasttime reads 0 when the attribute is missing or cannot be parsed, so the
                // player counts as not signed. Example for the shift used below: timezone 8 gives
                // 8 × 3,600,000 = 28,800,000 ms.
                if (CurrentPlayer.signlasttime == 0)
                {
                    IsSigned = false;
                }
                else if (Singleton<TimeTransform>.GetInstance().IsOverDay(msg.ServerTime + CurrTimeZoneValue, CurrentPlayer.signlasttime + CurrTimeZoneValue))
                {
                    // When IsOverDay returns true for the server time and the last sign time, both
                    // shifted by the zone offset, sign-in is open again.
                    IsSigned = false;
                }
                else
                {
                    // IsOverDay returned false for the two shifted times, so the player has
                    // already signed in.
                    IsSigned = true;
                }
            }
            // Reports a successful login to statistics, keyed by the current player's id as a
            // string.
            Singleton<DataStatisticsManager>.GetInstance().LoginSuccess(instance.CurrentPlayer.ID.ToString());
        }
     }

    private void NewPlayerEvent()//新账号登陆
    {
        PlayerPrefs.DeleteAll();
        Singleton<DataStatisticsManager>.GetInstance().GuidancePlayerMissonStart();
    }

    /// <summary>
    /// 2017年07月06日 怪兽列表信息
    /// </summary>
    /// <param name="_ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_CARD_INFO_PUSH)]
    public void HandleCardInfoPush(MemoryStream _ms, out IExtensible msgBase)
    {
        oSERVER_MSG_CARD_INFO_PUSH msg = Serializer.Deserialize<oSERVER_MSG_CARD_INFO_PUSH>(_ms);
        msgBase = msg;
        // Replaces the whole cached card list, so cards added earlier by AddMonster are replaced
        // by this push's contents.
        m_monsterInfo = msg;
    }

    /// <summary>
    /// 怪兽皮肤信息
    /// </summary>
    /// <param name="_ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_SKIN_INFO_PUSH)]
    public void HandleSkinInfoPush(MemoryStream _ms, out IExtensible msgBase)
    {
        oSERVER_MSG_SKIN_INFO_PUSH msg = Serializer.Deserialize<oSERVER_MSG_SKIN_INFO_PUSH>(_ms);
        msgBase = msg;
        // Replaces the cached skin list wholesale; later skin gains are appended to this new
        // object.
        m_monsterSkin = msg;
    }


    /// <summary>
    /// 邮件列表
    /// </summary>
    /// <param name="_ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_MAIL_LIST_PUSH)]
    public void HandleMailListPush(MemoryStream _ms, out IExtensible msgBase)
    {
        oSERVER_MSG_MAIL_LIST_PUSH msg = Serializer.Deserialize<oSERVER_MSG_MAIL_LIST_PUSH>(_ms);
        msgBase = msg;
        // Replaces the cached mail list; read flags set by OpenMail come only from this push until
        // the next open reply.
        m_mailInfo = msg;
    }



    /// <summary>
    /// 任务列表信息
    /// </summary>
    /// <param name="_ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_TASK_LIST_PUSH)]
    public void HandleTaskListPush(MemoryStream _ms, out IExtensible msgBase)
    {
        oSERVER_MSG_TASK_LIST_PUSH msg = Serializer.Deserialize<oSERVER_MSG_TASK_LIST_PUSH>(_ms);
        msgBase = msg;
        // The count is recomputed right after storing, so the main menu badge matches the new
        // list.
        m_taskListInfo = msg;
        UpdateTaskCompletedCount();
    }



    /// <summary>
    /// 更新任务信息
    /// </summary>
    /// <param name="_ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_TASK_UPDATE_PUSH)]
    public void HandleTaskListUpdatePush(MemoryStream _ms, out IExtensible msgBase)
    {
        oSERVER_MSG_TASK_UPDATE_PUSH msg = Serializer.Deserialize<oSERVER_MSG_TASK_UPDATE_PUSH>(_ms);
        msgBase = msg;
        // UpdateTask runs first so that the recount below sees the new flags.
        UpdateTask(msg);
        UpdateTaskCompletedCount();
    }


    [MessageHandler(ServerProtoID.SERVER_MSG_TASK_ADD_PUSH)]
    public void HandleTaskListAddPush(MemoryStream _ms, out IExtensible msgBase)
    {
        oSERVER_MSG_TASK_ADD_PUSH msg = Serializer.Deserialize<oSERVER_MSG_TASK_ADD_PUSH>(_ms);
        // Decodes the push and passes it out through msgBase only; no field of this class changes.
        msgBase = msg;
    }


    /// <summary>
    /// 添加怪兽
    /// </summary>
    private bool AddMonster(oCardInfo monster)
    {
        // Refuses a card whose CardID is already owned, logging it and returning false, and adds
        // no skin in that case.
        foreach (oCardInfo card in m_monsterInfo.CardInfo)
        {
            if (card.CardID == monster.CardID)
            {
                Debug.Error("already exit monster id is : " + monster.CardID);
                return false;
            }
        }
        m_monsterInfo.CardInfo.Add(monster);

        // The skin entry is built with only its SkinID. If that skin is already owned,
        // AddMonsterSkin logs and returns false, but the card stays added and this method still
        // returns true.
        oSkinInfo skin = new oSkinInfo();
        skin.SkinID = monster.SkinID;
        AddMonsterSkin(skin);
        return true;
    }



    /// <summary>
    /// 添加怪兽皮肤
    /// </summary>
    private bool AddMonsterSkin(oSkinInfo skin)
    {
        // Skins are unique by SkinID; a repeat is logged and not added.
        foreach (oSkinInfo _skin in m_monsterSkin.SkinInfo)
        {
            if (_skin.SkinID == skin.SkinID)
            {
                Debug.Error("already exit skin id is : " + skin.SkinID);
                return false;
            }
        }
        m_monsterSkin.SkinInfo.Add(skin);
        return true;
    }

    /// <summary>
    /// 设置怪兽皮肤
    /// </summary>
    private bool SetCurrSkin(oCardInfo monster)
    {
        // Copies the incoming SkinID onto the first owned card with the same CardID. Returns false
        // with a log when the card is not owned.
        foreach (oCardInfo card in m_monsterInfo.CardInfo)
        {
            if (monster.CardID == card.CardID)
            {
                card.SkinID = monster.SkinID;
                return true;
            }
        }
        Debug.Error("monster is not find id is : " + monster.CardID);
        return false;
    }

 
    /// <summary>
    /// 2017年07月26日 修改task完成状态
    /// </summary>
    private void ChangeTaskFlag(oSERVER_MSG_TASK_REWARD_AWS _info)
    {
        // Marks every task with the rewarded id as over; does nothing when no task list has
        // arrived.
        if (m_taskListInfo != null)
        {
            foreach (oTaskInfo task in m_taskListInfo.tasklist)
            {
                if (task.taskid == _info.taskid)
                {
                    task.taskflag = eTaskFlag.taskflag_over;
                }
            }
        }
    }



    /// <summary>
    /// 修改task
    /// </summary>
    private void UpdateTask(oSERVER_MSG_TASK_UPDATE_PUSH _info)
    {
        if (m_taskListInfo != null)
        {
            // Checks each update entry against every task, so the cost is entries × tasks; ids not
            // in the list are ignored and the list does not grow.
            for (int i = 0; i < _info.taskinfo.Count; i++)
            {
                foreach (oTaskInfo task in m_taskListInfo.tasklist)
                {
                    if (task.taskid == _info.taskinfo[i].taskid)
                    {
                        task.rate = _info.taskinfo[i].rate;
                        task.taskflag = _info.taskinfo[i].taskflag;
                    }
                }
            }
        }
    }


    /// <summary>
    /// 更新未领取任务数量
    /// </summary>
    private void UpdateTaskCompletedCount()
    {
        // Counts only tasks whose flag is completed; tasks already marked over are left out.
        // Example: flags completed, over, completed give 2.
        int completedCount = 0;
        foreach (oTaskInfo task in m_taskListInfo.tasklist)
        {
            if (task.taskflag == eTaskFlag.taskflag_completed)
            {
                completedCount++;
            }
        }

        // If the main menu window is not found, the count is not kept anywhere here; the next call
        // recounts it from the task list.
        UIMainMenu obj = UICenterMasterManager.Instance.GetGameWindowScript<UIMainMenu>(WindowID.WindowID_MainMenu);
        if (obj != null)
        {
            obj.UpdateTaskCompletedCount(completedCount);
        }
    }

    private void OpenMail(long id)
    {
        // Sets the read flag on every mail with this id; it is called only after the server
        // reports success.
        foreach (oMailInfo mail in m_mailInfo.MailList)
        {
            if (mail.MailID == id)
            {
                mail.ReadFlag = true;
            }
        }
    }

    /// <summary>
    /// 删除邮件
    /// </summary>
    private void DeleteMail(long id)
    {
        // The loop stops right after Remove because changing a List during foreach makes the
        // enumerator throw on its next step.
        foreach (oMailInfo mail in m_mailInfo.MailList)
        {
            if (mail.MailID == id)
            {
                m_mailInfo.MailList.Remove(mail);
                break;
            }
        }
    }

    /// <summary>
    /// 收到新邮件
    /// </summary>
    /// <param name="mail"></param>
    private void NewMail(oMailInfo info)
    {
        // A mail whose id is already present is logged and not added again.
        foreach (oMailInfo mail in m_mailInfo.MailList)
        {
            if (mail.MailID == info.MailID)
            {
                Debug.Error("already exist mail ,id is : " + mail.MailID);
                return;
            }
        }
        m_mailInfo.MailList.Add(info);
    }

    /// <summary>
    /// 重置周期性任务
    /// </summary>
    private void ResetDailyTask()
    {
        // Only tasks whose static config type is DAY are reset to rate 0 and underway; tasks
        // missing from taskDic are left unchanged.
        for (int i = 0; i < m_taskListInfo.tasklist.Count; i++)
        {
            if (CoreStaticData.GetInstance().taskDic.ContainsKey(m_taskListInfo.tasklist[i].taskid) &&
                CoreStaticData.GetInstance().taskDic[m_taskListInfo.tasklist[i].taskid].tasktype == (int)eTaskType.DAY)
            {
                m_taskListInfo.tasklist[i].rate = 0;
                m_taskListInfo.tasklist[i].taskflag = eTaskFlag.taskflag_underway;
            }
        }
        // Recounts after the reset, so the menu badge drops for daily tasks that were completed.
        UpdateTaskCompletedCount();
    }

    /// <summary>
    /// 获取未读邮件数量
    /// </summary>
    /// <returns></returns>
    public int GetUnreadMailCount()
    {
        // Returns 0 when no mail push has arrived or its list is null.
        int value = 0;
        if (mailInfo != null)
        {
            if (mailInfo.MailList != null)
            {
                for (int i = 0; i < mailInfo.MailList.Count; i++)
                {
                    if (!mailInfo.MailList[i].ReadFlag)
                    {
                        value++;
                    }
                }
            }
        }
        return value;
    }

    /// <summary>
    /// 获取每日任务已完成任务数量
    /// </summary>
    /// <returns></returns>
    public int CompleteDailyTask(eTaskType type)
    {
        // Counts tasks of the given type whose flag is completed or over. Example: three DAY tasks
        // with flags completed, over and underway give 2.
        int count = 0;
        // Needs the task list push to have arrived, since taskListInfo is read here without a null
        // test.
        for (int i = 0; i < taskListInfo.tasklist.Count; i++)
        {
            if (CoreStaticData.GetInstance().taskDic.ContainsKey(taskListInfo.tasklist[i].taskid) &&
                CoreStaticData.GetInstance().taskDic[taskListInfo.tasklist[i].taskid].tasktype == (int)type)
            {
                if (taskListInfo.tasklist[i].taskflag == eTaskFlag.taskflag_completed ||
                    taskListInfo.tasklist[i].taskflag == eTaskFlag.taskflag_over)
                {
                    count++;
                }
            }
        }
        return count;
    }



    /// <summary>
    /// 进入游戏
    /// </summary>
    public oSERVER_ENTER_GAME_AWS EnterGameInfo
    {
        get
        {
            return m_EnterGameInfo;
        }
    }


    /// <summary>
    /// 结算信息
    /// </summary>
    public oSERVER_GAME_SETTLEMENT_PUSH GameSettlement
    {
        get
        {
            return m_gameSettlement;
        }
    }


    /// <summary>
    /// 进入游戏回复
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_ENTER_GAME_AWS)]
    public void HandleGameInfoAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_ENTER_GAME_AWS msg = Serializer.Deserialize<oSERVER_ENTER_GAME_AWS>(ms);
        msgBase = msg;
        // Stored even when the code is not SUCCESS, so EnterGameInfo always holds the latest
        // reply.
        m_EnterGameInfo = msg;

        if (msg.code == (int)ErrorCode.SUCCESS)
        {
            // Other players from an earlier match are dropped before rebuilding; the current
            // player and its NetObjectDic entry are kept.
            ClearAllNetPlayer();
            foreach (oBATTLE_INIT_PLAYER player in msg.BattleInitPlayer)
            {
                // The current player is not replaced. Its attributes are merged through SetAttr,
                // so only ids it already has take new values.
                if (IsCurrPlayer(player.player.id))
                {

                    for (int i = 0; i < player.player.attrs.Count; i++)
                    {
                        CurrentPlayer.SetAttr(player.player.attrs[i]);
                    }
                }
                else
                {
                    // Every other player is rebuilt as a new NetPLAYER from the battle init data.
                    AddNetPlayer(player.player.id, player.player);
                }
            }
        }
    }



    /// <summary>
    /// 角色进入游戏
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_ENTER_GAME_PUSH)]
    public void HandleGamePlayerPush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_ENTER_GAME_PUSH msg = Serializer.Deserialize<oSERVER_ENTER_GAME_PUSH>(ms);
        msgBase = msg;
        // AddNetPlayer ignores an id already present, so a repeat push does not duplicate a
        // player.
        AddNetPlayer(msg.BattleInitPlayer.player.id, msg.BattleInitPlayer.player);
    }
    

    /// <summary>
    /// 角色状态添加
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_BUFF_APPLY_PUSH)]
    public void HandleBuffApplyPush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_BUFF_APPLY_PUSH msg = Serializer.Deserialize<oSERVER_MSG_BUFF_APPLY_PUSH>(ms);
        // Decodes the push and passes it out through msgBase only; no state kept here changes.
        msgBase = msg;
    }



    /// <summary>
    /// 角色状态清除通知
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_BUFF_REMOVE_PUSH)]
    public void HandleBuffRemovePush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_BUFF_REMOVE_PUSH msg = Serializer.Deserialize<oSERVER_MSG_BUFF_REMOVE_PUSH>(ms);
        msgBase = msg;
    }



    /// <summary>
    /// 游戏结算信息
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_GAME_SETTLEMENT_PUSH)]
    public void HandleGameSettlementPush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_GAME_SETTLEMENT_PUSH msg = Serializer.Deserialize<oSERVER_GAME_SETTLEMENT_PUSH>(ms);
        msgBase = msg;
        // Replaced on each push; GameSettlement reads the latest one.
        m_gameSettlement = msg;
    }



    /// <summary>
    /// 剧情修复
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_PLOT_TRIGGER_FIXED_PUSH)]
    public void HandlePlotTriggerFixedPush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_PLOT_TRIGGER_FIXED_PUSH msg = Serializer.Deserialize<oSERVER_MSG_PLOT_TRIGGER_FIXED_PUSH>(ms);
        msgBase = msg;
    }



    /// <summary>
    /// 剧情触发
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_PLOT_TRIGGER_PUSH)]
    public void HandlePlotTriggerPush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_PLOT_TRIGGER_PUSH msg = Serializer.Deserialize<oSERVER_MSG_PLOT_TRIGGER_PUSH>(ms);
        msgBase = msg;
    }



    /// <summary>
    /// 剧情碰撞
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_PLOT_HIT_PUSH)]
    public void HandlePlotHitPush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_PLOT_HIT_PUSH msg = Serializer.Deserialize<oSERVER_MSG_PLOT_HIT_PUSH>(ms);
        msgBase = msg;
    }



    /// <summary>
    /// 单位坐标信息
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_MOVE_PUSH)]
    public void HandleMovePush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_MOVE_PUSH msg = Serializer.Deserialize<oSERVER_MSG_MOVE_PUSH>(ms);
        msgBase = msg;
    }



    /// <summary>
    /// 怪兽移动
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_POINT_MOVE_PUSH)]
    public void HandlePointMovePush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_POINT_MOVE_PUSH msg = Serializer.Deserialize<oSERVER_MSG_POINT_MOVE_PUSH>(ms);
        msgBase = msg;
    }



    /// <summary>
    /// 修正角色位置
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_CORRECTED_POSITION_PUSH)]
    public void HandleCorrectedPositionPush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_CORRECTED_POSITION_PUSH msg = Serializer.Deserialize<oSERVER_CORRECTED_POSITION_PUSH>(ms);
        msgBase = msg;
    }



    /// <summary>
    /// 免疫buff推送
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_BUFF_IMMUNE_PUSH)]
    public void HandleBuffImmunePush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_BUFF_IMMUNE_PUSH msg = Serializer.Deserialize<oSERVER_MSG_BUFF_IMMUNE_PUSH>(ms);
        msgBase = msg;
    }



    /// <summary>
    /// 吞噬食物
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_DEVOUR_FOOD_AWS)]
    public void HandleDevourFoodAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_DEVOUR_FOOD_AWS msg = Serializer.Deserialize<oSERVER_MSG_DEVOUR_FOOD_AWS>(ms);
        msgBase = msg;
    }



    /// <summary>
    /// 道具拾取回复
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_PICKUP_ITEM_AWS)]
    public void HandlePickUpPropAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_PICKUP_ITEM_AWS msg = Serializer.Deserialize<oSERVER_MSG_PICKUP_ITEM_AWS>(ms);
        msgBase = msg;
    }



    /// <summary>
    /// 道具使用回复
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_USE_ITEM_AWS)]
    public void HandleUseItemAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_USE_ITEM_AWS msg = Serializer.Deserialize<oSERVER_MSG_USE_ITEM_AWS>(ms);
        msgBase = msg;
    }



    /// <summary>
    /// 食物刷新
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_REFURBISH_FOOD_PUSH)]
    public void HandleFoodReflashPush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_REFURBISH_FOOD_PUSH msg = Serializer.Deserialize<oSERVER_MSG_REFURBISH_FOOD_PUSH>(ms);
        msgBase = msg;
    }



    /// <summary>
    /// 道具刷新
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_REFURBISH_ITEM_PUSH)]
    public void HandlePropReflashPush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_REFURBISH_ITEM_PUSH msg = Serializer.Deserialize<oSERVER_MSG_REFURBISH_ITEM_PUSH>(ms);
        msgBase = msg;
    }



    /// <summary>
    /// 吞噬怪兽回复
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_DEVOUR_ENEMY_AWS)]
    public void HandleDevourEnemyAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_DEVOUR_ENEMY_AWS msg = Serializer.Deserialize<oSERVER_MSG_DEVOUR_ENEMY_AWS>(ms);
        msgBase = msg;
    }



    /// <summary>
    /// 角色复活
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_PLAYER_REVIVE_AWS)]
    public void HandlePlayerReliveAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_PLAYER_REVIVE_AWS msg = Serializer.Deserialize<oSERVER_MSG_PLAYER_REVIVE_AWS>(ms);
        msgBase = msg;
    }

    /// <summary>
    /// 角色管理回应
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_PLAYER_GIF_AWS)]
    public void HandlePlayerGifAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_PLAYER_GIF_AWS msg = Serializer.Deserialize<oSERVER_MSG_PLAYER_GIF_AWS>(ms);
        msgBase = msg;
    }


    /// <summary>
    /// 怪兽宣言

    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_BATTLE_VOICE_PUSH)]
    public void HandleBattleVoicePush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_BATTLE_VOICE_PUSH msg = Serializer.Deserialize<oSERVER_MSG_BATTLE_VOICE_PUSH>(ms);
        msgBase = msg;
    }

    #region 请求进入游戏

    /// <summary>
    /// 进入游戏
    /// </summary>
    public void SendEnterGame(int sceneConfigId)
    {
        oCLIENT_ENTER_GAME_REQ msg = new oCLIENT_ENTER_GAME_REQ();
        // Marks the sender as a player, not a robot, through the object tag.
        msg.isrobot = eObjectTag.object_tag_player;
        msg.scene_config_id = sceneConfigId;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_ENTER_GAME_REQ, msg);
    }
    #endregion

    #region 角色移动

    /// <summary>
    /// 角色移动
    /// </summary>
    /// <param name="moveType"></param>
    /// <param name="angle"></param>
    /// <param name="pos"></param>
    public void SendPlayerMove(eMove moveType, int angle, Vector3 pos)
    {
        oCLIENT_MSG_POINT_MOVE msg = new oCLIENT_MSG_POINT_MOVE();
        // The (int) casts truncate toward zero, so 3.7 sends 3 and −3.7 sends −3.
        msg.pos = new oPosition() { x = (int)pos.x, y = (int)pos.y };
        // Stamped with the corrected server clock, so GetServerTick depends on a heartbeat reply
        // having arrived.
        msg.tick = GetServerTick();
        // Example: lastFixTick 10,000 and a server tick of 10,060 now give fixPosTick 60. On the
        // first call lastFixTick is 0, so fixPosTick is the whole server tick.
        fixPosTick = GetServerTick() - lastFixTick;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_POINT_MOVE, msg);
        // Read again after sending, so the next call measures from this point.
        lastFixTick = GetServerTick();
    }

    #endregion


    /// <summary>
    /// 吞噬怪兽
    /// </summary>
    /// <param name="account"></param>
    public void SendDevourEnemy(long killedAccount)
    {
        oCLIENT_MSG_DEVOUR_ENEMY_REQ msg = new oCLIENT_MSG_DEVOUR_ENEMY_REQ();
        msg.KilledAccount = killedAccount;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_DEVOUR_ENEMY_REQ, msg);
    }

    /// <summary>
    /// 吞噬食物
    /// </summary>
    /// <param name="devourNum"></param>
    public void SendDevourFood(long foodSerialID)
    {
        oCLIENT_MSG_DEVOUR_FOOD_REQ msg = new oCLIENT_MSG_DEVOUR_FOOD_REQ();
        msg.FoodSerialID = foodSerialID;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_DEVOUR_FOOD_REQ, msg);
    }



    /// <summary>
    /// 道具拾取
    /// </summary>
    /// <param name="propId"></param>
    public void SendPickupPropReq(long propSerialID)
    {
        oCLIENT_MSG_PICKUP_ITEM_REQ msg = new oCLIENT_MSG_PICKUP_ITEM_REQ();
        msg.ItemSerialID = propSerialID;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_PICKUP_ITEM_REQ, msg);
    }



    /// <summary>
    /// 道具使用
    /// </summary>
    /// <param name="propId">道具ID</param>
    /// <param name="tar">使用目标</param>
    public void SendUsePropReq(int propId, List<long> tar)
    {
        // Gated like the other paired requests: when ClientReqCheck rejects it, no reply is
        // registered and nothing is sent.
        if (!MessageHandlerManager.Instance.ClientReqCheck((int)ClientProtoID.MSG_USE_ITEM_REQ))
        {
            return;
        }


        MessageHandlerManager.Instance.AddServerAwsCheck((int)ClientProtoID.MSG_USE_ITEM_REQ, (int)ServerProtoID.SERVER_MSG_USE_ITEM_AWS);//道具使用回复

        oCLIENT_MSG_USE_ITEM_REQ msg = new oCLIENT_MSG_USE_ITEM_REQ();
        msg.ItemID = propId;
        // Targets are copied in their given order into WhoID; an empty list sends no targets.
        foreach (var id in tar)
        {
            msg.WhoID.Add(id);
        }
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_USE_ITEM_REQ, msg);
    }



    /// <summary>
    /// 角色复活
    /// </summary>
    /// <param name="account">角色id</param>
    public void SendPlayerRelive(long account)
    {
        if (!MessageHandlerManager.Instance.ClientReqCheck((int)ClientProtoID.MSG_PLAYER_REVIVE_REQ))
        {
            return;
        }


        // Pairs this request with the revive reply before sending.
        MessageHandlerManager.Instance.AddServerAwsCheck((int)ClientProtoID.MSG_PLAYER_REVIVE_REQ, (int)ServerProtoID.SERVER_MSG_PLAYER_REVIVE_AWS);//角色复活回复 


        oCLIENT_MSG_PLAYER_REVIVE_REQ msg = new oCLIENT_MSG_PLAYER_REVIVE_REQ();
        msg.Account = account;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_PLAYER_REVIVE_REQ, msg);
    }

    /// <summary>
    /// 角色表情
    /// </summary>
    /// <param name="id"></param>
    public void SendPlayerGif(int id)
    {
        oCLIENT_MSG_PLAYER_GIF_REQ msg = new oCLIENT_MSG_PLAYER_GIF_REQ();
        msg.GifID = id;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_PLAYER_GIF_REQ, msg);
    }



    /// <summary>
    /// 怪兽宣言
    /// </summary>
    /// <param name="url"></param>
    public void SendBattleVoiceReq(string url)
    {
        oCLIENT_MSG_BATTLE_VOICE_REQ msg = new oCLIENT_MSG_BATTLE_VOICE_REQ();
        msg.content = url;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_BATTLE_VOICE_REQ, msg);
    }

    #region 每日签到
    [MessageHandler(ServerProtoID.SERVER_MSG_SIGN_AWS)]
    public void HandleSignAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_SIGN_AWS msg = Serializer.Deserialize<oSERVER_MSG_SIGN_AWS>(ms);
        msgBase = msg;
        // IsSigned turns true only on SIGN_SUCCESS; any other code leaves it as it was.
        if (msg.code == (int)ErrorCode.SIGN_SUCCESS)
        {
            IsSigned = true;
        }
        // The loading window opened by SendPlayerSignIn is hidden whatever the result code.
        UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Loading);
    }


    /// <summary>
    /// 发送领取登陆奖励
    /// </summary>
    public void SendPlayerSignIn()
    {
        if (!MessageHandlerManager.Instance.ClientReqCheck((int)ClientProtoID.MSG_SIGN_REQ))
        {
            return;
        }


        MessageHandlerManager.Instance.AddServerAwsCheck((int)ClientProtoID.MSG_SIGN_REQ, (int)ServerProtoID.SERVER_MSG_SIGN_AWS);//每日签到回复


        // The loading window is shown before sending; HandleSignAws hides it when the reply
        // arrives.
        UIFrameWork.UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Loading);
        oCLIENT_MSG_SIGN_REQ msg = new oCLIENT_MSG_SIGN_REQ();
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_SIGN_REQ, msg);
    }
    #endregion

    #region 任务系统


    /// <summary>
    /// 任务奖励
    /// </summary>
    [MessageHandler(ServerProtoID.SERVER_MSG_TASK_REWARD_AWS)]
    public void HandleTaskRewardAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_TASK_REWARD_AWS msg = Serializer.Deserialize<oSERVER_MSG_TASK_REWARD_AWS>(ms);
        msgBase = msg;
        if (msg.code == (int)ErrorCode.SUCCESS)
        {
            // The rewarded task is marked over first, so the recount below no longer counts it as
            // completed.
            ChangeTaskFlag(msg);
            UpdateTaskCompletedCount();
        }
        // Closes the loading window shown by SendPlayerTask, on success or failure.
        UIFrameWork.UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Loading);
    }



    /// <summary>
    /// 领取任务奖励
    /// </summary>
    /// <param name="taskuniqueID"></param>
    public void SendPlayerTask(int taskuniqueID)
    {
        if (!MessageHandlerManager.Instance.ClientReqCheck((int)(ClientProtoID.MSG_TASK_REWARD_REQ)))
        {
            return;
        }


        MessageHandlerManager.Instance.AddServerAwsCheck((int)ClientProtoID.MSG_TASK_REWARD_REQ, (int)ServerProtoID.SERVER_MSG_TASK_REWARD_AWS);//任务奖励回复


        // Shown before sending; HandleTaskRewardAws hides it when the reply arrives.
        UIFrameWork.UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Loading);
        oCLIENT_MSG_TASK_REWARD_REQ msg = new oCLIENT_MSG_TASK_REWARD_REQ();
        msg.taskid = taskuniqueID;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_TASK_REWARD_REQ, msg);
    }



    #endregion








    /// <summary>
    /// 天梯段位赛奖励回复
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_LADDER_REWARD_AWS)]
    public void HandleSeasonRewardAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_LADDER_REWARD_AWS msg = Serializer.Deserialize<oSERVER_MSG_LADDER_REWARD_AWS>(ms);
        msgBase = msg;
        if (msg.code == (int)ErrorCode.SUCCESS)
        {

        }
        UIFrameWork.UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Loading);
    }



    #region 邮件系统

    /// <summary>
    /// 打开回复
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_MAIL_OPEN_AWS)]
    public void HandleOpenMailAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_MAIL_OPEN_AWS msg = Serializer.Deserialize<oSERVER_MSG_MAIL_OPEN_AWS>(ms);
        msgBase = msg;
        // Hidden before the code check, so the window closes even when opening fails.
        UIFrameWork.UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Loading);
        if (msg.code == (int)ErrorCode.SUCCESS)
        {
            // The local read flag changes only after the server confirms.
            OpenMail(msg.MailID);
        }
    }



    /// <summary>
    /// 邮件删除推送
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_MAIL_DEL_PUSH)]
    public void HandleDeleteMailPush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_MAIL_DEL_PUSH msg = Serializer.Deserialize<oSERVER_MSG_MAIL_DEL_PUSH>(ms);
        msgBase = msg;
        // Removes the first mail with this id; an unknown id leaves the list unchanged.
        DeleteMail(msg.MailID);
    }



    /// <summary>
    /// 新邮件推送
    /// </summary>
    /// <param name="ms"></param>
    /// <param name="msgBase"></param>
    [MessageHandler(ServerProtoID.SERVER_MSG_MAIL_NEW_PUSH)]
    public void HandleNewMailPush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_MAIL_NEW_PUSH msg = Serializer.Deserialize<oSERVER_MSG_MAIL_NEW_PUSH>(ms);
        msgBase = msg;
        // A repeat of an id already held is logged and ignored.
        NewMail(msg.NewMail);
    }

    #endregion

    #region 广播
    [MessageHandler(SFPID.SFPID_BROADCAST_MSG)]
    public void HandleAnnouncePush(MemoryStream ms, out IExtensible msgBase)
    {
        oSFPID_BROADCAST_MSG msg = Serializer.Deserialize<oSFPID_BROADCAST_MSG>(ms);
        // Decodes the broadcast and passes it out through msgBase only; no state kept here
        // changes.
        msgBase = msg;
    }
    #endregion

    #region 新一天的到来
    [MessageHandler(ServerProtoID.SERVER_MSG_NEW_DAY_COMING_PUSH)]
    public void HandleNewDayPush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_NEW_DAY_COMING_PUSH msg = Serializer.Deserialize<oSERVER_MSG_NEW_DAY_COMING_PUSH>(ms);
        msgBase = msg;
        // Daily tasks go back to rate 0 and underway, and the completed count is pushed to the
        // menu.
        ResetDailyTask();//重置周常任务
    }
    #endregion


    #region 请求操作


    /// <summary>
    /// 打开邮件
    /// </summary>
    /// <param name="id"></param>
    public void SendOpenMail(long id)
    {
        if (!MessageHandlerManager.Instance.ClientReqCheck((int)ClientProtoID.MSG_MAIL_OPEN_REQ))
        {
            return;
        }


        MessageHandlerManager.Instance.AddServerAwsCheck((int)ClientProtoID.MSG_MAIL_OPEN_REQ, (int)ServerProtoID.SERVER_MSG_MAIL_OPEN_AWS);//邮件打开回复


        // Shown before sending; HandleOpenMailAws hides it.
        UIFrameWork.UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Loading);
        oCLIENT_MSG_MAIL_OPEN_REQ msg = new oCLIENT_MSG_MAIL_OPEN_REQ();
        msg.MailID = id;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_MAIL_OPEN_REQ, msg);
    }


    /// <summary>
    /// 段位赛奖励结算
    /// </summary>
    /// <param name="currLv"></param>
    public void SendSeasonSettlement(long currLv)
    {
        if (!MessageHandlerManager.Instance.ClientReqCheck((int)ClientProtoID.MSG_LADDER_REWARD_REQ))
        {
            return;
        }

        MessageHandlerManager.Instance.AddServerAwsCheck((int)ClientProtoID.MSG_LADDER_REWARD_REQ, (int)ServerProtoID.SERVER_MSG_LADDER_REWARD_AWS);//每日天梯领取回复


        oCLIENT_MSG_LADDER_REWARD_REQ msg = new oCLIENT_MSG_LADDER_REWARD_REQ();
        // The (int) cast keeps only the low 32 bits in unchecked code, so the level must fit in an
        // int.
        msg.dan_lv = (int)currLv;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_LADDER_REWARD_REQ, msg);
    }


    #endregion


    #region 怪兽系统
    [MessageHandler(ServerProtoID.SERVER_MSG_BUY_MONSTER_AWS)]
    public void BuyMonsterAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_BUY_MONSTER_AWS msg = Serializer.Deserialize<oSERVER_MSG_BUY_MONSTER_AWS>(ms);
        msgBase = msg;

        // The loading window shown by SendBuyMonster closes before the code is checked.
        UIFrameWork.UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Loading);
        if (msg.code == (int)ErrorCode.SUCCESS)
        {
            AddMonster(msg.card_info);
            // The bought card is selected at once; SendChangeMonster shows the loading window
            // again until ChangeMonsterAws hides it.
            SendChangeMonster(msg.card_info.CardID);

        }
    }



    [MessageHandler(ServerProtoID.SERVER_MSG_BUY_SKIN_AWS)]
    public void BuySkinAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_BUY_SKIN_AWS msg = Serializer.Deserialize<oSERVER_MSG_BUY_SKIN_AWS>(ms);
        msgBase = msg;
        UIFrameWork.UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Loading);
        if (msg.code == (int)ErrorCode.SUCCESS)
        {
            // The skin is added first. A skin change is requested only when skinDic has a config
            // for it, and the card id comes from that config.
            AddMonsterSkin(msg.skin_info);
            if (CoreStaticData.GetInstance().skinDic.ContainsKey(msg.skin_info.SkinID))
            {
                SendChangeSkin(CoreStaticData.GetInstance().skinDic[msg.skin_info.SkinID].CardID, msg.skin_info.SkinID);
            }
        }
    }



    [MessageHandler(ServerProtoID.SERVER_MSG_SELECT_MONSTER_AWS)]
    public void ChangeMonsterAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_SELECT_MONSTER_AWS msg = Serializer.Deserialize<oSERVER_MSG_SELECT_MONSTER_AWS>(ms);
        msgBase = msg;
        if (msg.code == (int)ErrorCode.SUCCESS)
        {

        }
        // Closes the loading window shown by SendChangeMonster or by the purchase that sent it.
        UIFrameWork.UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Loading);
    }



    [MessageHandler(ServerProtoID.SERVER_MSG_CHANGE_SKIN_AWS)]
    public void ChangeSkinAws(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_CHANGE_SKIN_AWS msg = Serializer.Deserialize<oSERVER_MSG_CHANGE_SKIN_AWS>(ms);
        msgBase = msg;
        if (msg.code == (int)ErrorCode.SUCCESS)
        {
            // The card from the reply carries the new skin; a card that is not owned is logged and
            // left alone.
            SetCurrSkin(msg.CardInfo);
        }
        UIFrameWork.UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Loading);
    }



    [MessageHandler(ServerProtoID.SERVER_MSG_ADD_CARD_PUSH)]
    public void GetMonsterPush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_ADD_CARD_PUSH msg = Serializer.Deserialize<oSERVER_MSG_ADD_CARD_PUSH>(ms);
        msgBase = msg;
        // Each card goes through AddMonster, so cards already owned are logged and skipped while
        // the rest are added.
        for (int i = 0; i < msg.card_info.Count; i++)
        {
            AddMonster(msg.card_info[i]);
        }
    }



    [MessageHandler(ServerProtoID.SERVER_MSG_ADD_SKIN_PUSH)]
    public void GetSkinPush(MemoryStream ms, out IExtensible msgBase)
    {
        oSERVER_MSG_ADD_SKIN_PUSH msg = Serializer.Deserialize<oSERVER_MSG_ADD_SKIN_PUSH>(ms);
        msgBase = msg;
        // Skins already owned are logged and skipped; the rest are appended.
        for (int i = 0; i < msg.skin_info.Count; i++)
        {
            AddMonsterSkin(msg.skin_info[i]);
        }
    }



    /// <summary>
    /// 购买怪兽
    /// </summary>
    /// <param name="id"></param>
    public void SendBuyMonster(int id)
    {
        if (!MessageHandlerManager.Instance.ClientReqCheck((int)ClientProtoID.MSG_BUY_MONSTER_REQ))
        {
            return;
        }


        MessageHandlerManager.Instance.AddServerAwsCheck((int)ClientProtoID.MSG_BUY_MONSTER_REQ, (int)ServerProtoID.SERVER_MSG_BUY_MONSTER_AWS);//购买怪兽


        // Shown before sending; BuyMonsterAws hides it.
        UIFrameWork.UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Loading);
        oCLIENT_MSG_BUY_MONSTER_REQ msg = new oCLIENT_MSG_BUY_MONSTER_REQ();
        msg.CardID = id;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_BUY_MONSTER_REQ, msg);
    }



    /// <summary>
    /// 购买怪兽皮肤
    /// </summary>
    /// <param name="id"></param>
    public void SendBuySkin(int id)
    {
        if (!MessageHandlerManager.Instance.ClientReqCheck((int)ClientProtoID.MSG_BUY_SKIN_REQ))
        {
            return;
        }

         
        MessageHandlerManager.Instance.AddServerAwsCheck((int)ClientProtoID.MSG_BUY_SKIN_REQ, (int)ServerProtoID.SERVER_MSG_BUY_SKIN_AWS);//购买怪兽皮肤
        UIFrameWork.UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Loading);
        oCLIENT_MSG_BUY_SKIN_REQ msg = new oCLIENT_MSG_BUY_SKIN_REQ();
        msg.SkinID = id;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_BUY_SKIN_REQ, msg);
    }



    /// <summary>
    /// 怪兽切换
    /// </summary>
    /// <param name="id"></param>
    public void SendChangeMonster(int id)
    {
        if (!MessageHandlerManager.Instance.ClientReqCheck((int)ClientProtoID.MSG_SELECT_MONSTER_REQ))
        {
            return;
        }


        MessageHandlerManager.Instance.AddServerAwsCheck((int)ClientProtoID.MSG_SELECT_MONSTER_REQ, (int)ServerProtoID.SERVER_MSG_SELECT_MONSTER_AWS);//选择怪兽
        // Shown before sending; ChangeMonsterAws hides it.
        UIFrameWork.UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Loading);
        oCLIENT_MSG_SELECT_MONSTER_REQ msg = new oCLIENT_MSG_SELECT_MONSTER_REQ();
        msg.MonsterID = id;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_SELECT_MONSTER_REQ, msg);
    }



    /// <summary>
    /// 怪兽皮肤切换
    /// </summary>
    /// <param name="id"></param>
    public void SendChangeSkin(int monsterId, int SkinId)
    {
        if (!MessageHandlerManager.Instance.ClientReqCheck((int)ClientProtoID.MSG_CHANGE_SKIN_REQ))
        {
            return;
        }


        // Pairs this request with the change-skin reply; ChangeSkinAws hides the loading window
        // shown next.
        MessageHandlerManager.Instance.AddServerAwsCheck((int)ClientProtoID.MSG_CHANGE_SKIN_REQ, (int)ServerProtoID.SERVER_MSG_CHANGE_SKIN_AWS);//更换皮肤
        UIFrameWork.UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Loading);
        oCLIENT_MSG_CHANGE_SKIN_REQ msg = new oCLIENT_MSG_CHANGE_SKIN_REQ();
        msg.MonsterID = monsterId;
        msg.SkinID = SkinId;
        NetWorkManager.instance.SendMessage((int)ClientProtoID.MSG_CHANGE_SKIN_REQ, msg);
    }
    #endregion

    #region 角色管理

    /// <summary>
    /// 当前角色
    /// </summary>
    public NetPLAYER CurrentPlayer
    {
        get
        {
            return m_CurrentPlayer;
        }
    }


    /// <summary>
    /// 所有网络对象
    /// </summary>
    public Dictionary<long, NetObject> NetObjectDic
    {
        get
        {
            return m_NetObjectDic;
        }
    }


    /// <summary>
    /// 其他角色
    /// </summary>
    public Dictionary<long, NetPLAYER> netPlayerDic
    {
        get
        {
            return m_PlayerDic;
        }
    }


    /// <summary>
    /// An existing entry is never overwritten; replacing an object needs RemoveNetObjDic first, as
    /// SetCurrPlayer does.
    /// </summary>
    private void AddToNetObjDic(long id, NetObject netPlayer)
    {
        if (!m_NetObjectDic.ContainsKey(id))
        {
            m_NetObjectDic.Add(id, netPlayer);
        }
    }


    /// <summary>
    /// An id that is not present is ignored.
    /// </summary>
    private void RemoveNetObjDic(long id)
    {
        if (m_NetObjectDic.ContainsKey(id))
        {
            m_NetObjectDic.Remove(id);
        }
    }


    /// <summary>
    /// 清除所有角色
    /// </summary>
    public void ClearAllPlayer()
    {
        // Drops the current player and every tracked object; a later CurrentPlayer read returns
        // null until SetCurrPlayer runs again.
        m_CurrentPlayer = null;
        m_PlayerDic.Clear();
        m_netPlayerList.Clear();
        m_NetObjectDic.Clear();
    }


    /// <summary>
    /// 清除其他角色
    /// </summary>
    public void ClearAllNetPlayer()
    {
        // Each other player's NetObjectDic entry is removed by id, so the current player's entry
        // stays.
        foreach (NetPLAYER player in m_PlayerDic.Values)
        {
            RemoveNetObjDic(player.ID);
        }
        m_PlayerDic.Clear();
        m_netPlayerList.Clear();
    }


    /// <summary>
    /// 获取所有角色(包括当前角色)
    /// </summary>
    public List<NetPLAYER> GetAllPlayers()
    {
        // The same list object is returned on every call, so a caller holding it sees it refilled;
        // the current player is always the last element.
        m_allPlayers.Clear();
        m_allPlayers.AddRange(m_netPlayerList);
        m_allPlayers.Add(CurrentPlayer);
        return m_allPlayers;
    }


    /// <summary>
    /// 获取阵营的所有角色
    /// </summary>
    public List<NetPLAYER> GetAllTeamPlayer(eTeamTag type)
    {
        // Builds a new list on each call: other players in dictionary order, then the current
        // player if its team matches.
        List<NetPLAYER> list = new List<NetPLAYER>();
        foreach (NetPLAYER player in netPlayerDic.Values)
        {
            if (player.team_tag == type)
            {
                list.Add(player);
            }
        }
        if (CurrentPlayer != null && CurrentPlayer.team_tag == type)
        {
            list.Add(CurrentPlayer);
        }
        return list;
    }


    /// <summary>
    /// Returns false when no current player is set, whatever the id.
    /// </summary>
    public bool IsCurrPlayer(long id)
    {
        if (CurrentPlayer == null)
        {
            return false;
        }
        if (id == CurrentPlayer.ID)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Registers in NetObjectDic in place of an older object with the same id (a rapid login), so
    /// attribute syncs reach the object m_CurrentPlayer points to.
    /// </summary>
    public void SetCurrPlayer(long id, oObject oObject)
    {
        NetPLAYER player = new NetPLAYER(oObject);
        // Removal comes first because AddToNetObjDic keeps any existing entry for the id.
        RemoveNetObjDic(id);
        AddToNetObjDic(id, player);
        m_CurrentPlayer = player;
        // Runs after m_CurrentPlayer is set, so the event setup can see the new player.
        Singleton<PlayerAttributeEvent>.GetInstance().AddCurrPlayerEvent();
    }


    /// <summary>
    /// The NetPLAYER is built even for an id already present; the first player added under an id is
    /// kept and the new one is dropped. The NetObjectDic entry is also skipped when the id is there
    /// already, as the current player's id is.
    /// </summary>
    public void AddNetPlayer(long id, oObject oObject)
    {
        NetPLAYER player = new NetPLAYER(oObject);
        if (!m_PlayerDic.ContainsKey(id))
        {
            m_PlayerDic.Add(id, player);
            m_netPlayerList.Add(player);
            AddToNetObjDic(id, player);
        }
    }


    public void RemoveNetPlayer(long id)
    {
        if (m_PlayerDic.ContainsKey(id))
        {
            // The list entry is found through m_PlayerDic, so it is removed before the dictionary
            // entry.
            m_netPlayerList.Remove(m_PlayerDic[id]);
            RemoveNetObjDic(id);
            m_PlayerDic.Remove(id);
        }
    }


    public bool GetNetPlayer(long id, out NetPLAYER player)
    {
        player = null;
        // The current player is checked first, so its id resolves to CurrentPlayer even though it
        // is not in m_PlayerDic.
        if (IsCurrPlayer(id))
        {
            player = CurrentPlayer;
            return true;
        }
        if (m_PlayerDic.ContainsKey(id))
        {
            player = m_PlayerDic[id];
            return true;
        }
        return false;
    }

    #endregion

    #region 时间同步

    /// <summary>
    /// 本地时间戳(毫秒)
    /// </summary>
    public long GetLocalTick()
    {
        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Milliseconds since 1970-01-01 UTC. Convert.ToInt64 rounds the fractional part to the
        // nearest whole number, with ties going to the even value.
        return Convert.ToInt64((DateTime.Now.ToUniversalTime() - epoch).TotalMilliseconds);
    }


    /// <summary>
    /// 服务器时间戳(毫秒)
    /// </summary>
    public long GetServerTick()
    {
        // Before any heartbeat reply the offset is 0, so this equals the local tick.
        return GetLocalTick() - m_ClientServerTickDiff;
    }


    public long GetPing()
    {
        return m_Ping;
    }


    public long GetServerTickDiff()
    {
        return m_ClientServerTickDiff;
    }

    #endregion
}
