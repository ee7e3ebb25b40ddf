using System;
using System.IO;
using System.Linq;
using monster;
using ProtoBuf;
using UIFrameWork;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The battle: entering a match from the match room, moving, eating, killing and reviving, from
/// the start object against the server stand-in in this process, and the evolve rule.
/// </summary>
public class BattleTests : IDisposable
{
    static MainGameManager Game { get { return MainGameManager.GetInstance(); } }

    static CoreDataManager Data { get { return CoreDataManager.instance; } }

    public BattleTests()
    {
        Host.Reset();
        // Each test gets a directory no other test has used, so whatever the client stores under
        // its data path in one test is not found by the next.
        Host.DataPath = Directory.CreateTempSubdirectory("battle").FullName;
        // Each test plays a fresh match; the last test's client left its map behind.
        server.Value.EndMatches();
        Game.ClearCurrMap();
    }

    public void Dispose()
    {
        Host.Reset();
    }

    /// <summary>As the player: Play, a name for the new device, then the match room from the main menu.</summary>
    static UIMatchRoom OpenMatchRoom()
    {
        // A fresh GUID gives a device the server has never seen, so Play leads to the create-name
        // window; the name typed is its first 12 characters, "battle-" and five hex digits, such
        // as "battle-3f9a1".
        string device = "battle-" + Guid.NewGuid().ToString("N");
        Host.DeviceId = device;
        new GameObject("AppInit").AddComponent<AppInit>();
        // The network manager is pointed at the server's balancer port before the first frame is
        // stepped, so the start-up connects there and not to its default address.
        NetWorkManager.instance.m_defaultIp = "127.0.0.1";
        NetWorkManager.instance.m_defaultPort = server.Value.BalancerPort;
        // One frame lets AppInit bring up the login window that the next line clicks.
        Host.Step(1 / 30f);
        Host.Click(Part(Window<UILogin>(WindowID.WindowID_Login), "N_Btn_PlayGame"));
        Until(() => Window<UICreateName>(WindowID.WindowID_CreateName) != null, "create name");
        UICreateName create = Window<UICreateName>(WindowID.WindowID_CreateName);
        UIInput.Type(Part(create, "InputField"), device.Substring(0, 12));
        Host.Click(Part(create, "N_Btn_Login"));
        // The main menu counts only once its window is active, not merely created.
        Until(() => Window<UIMainMenu>(WindowID.WindowID_MainMenu) != null && Window<UIMainMenu>(WindowID.WindowID_MainMenu).gameObject.activeSelf, "main menu");
        Host.Click(Part(Window<UIMainMenu>(WindowID.WindowID_MainMenu), "N_Btn_MatchRoom"));
        Host.Step(1 / 30f);
        // A new player is shown each mode's guidance first; this player has seen it.
        GameGuidance.GetInstance().SingleModTeaching = false;
        GameGuidance.GetInstance().TeamModTeaching = false;
        return Window<UIMatchRoom>(WindowID.WindowID_MatchRoom);
    }

    /// <summary>Clicks the room; returns once every role of the server's reply stands on the map.</summary>
    static void EnterMatch(UIMatchRoom room, string roomButton)
    {
        Host.Click(Part(room, roomButton));
        // The wait needs the game controller, the local role and every player of the enter reply
        // registered by id in ObjectManager; half a second more of play follows before the test
        // acts.
        Until(() => GameCtrl.Instance != null && Game.CurrRole != null
            && Data.EnterGameInfo.BattleInitPlayer.All(p => ObjectManager.GetInstance().GetRoleByUnitId(p.player.id, out RoleBase r)), "roles");
        Run(0.5f);
    }

    static void EnterSingleMatch()
    {
        // btn_room1 is the single-player room; the team test uses btn_room2.
        EnterMatch(OpenMatchRoom(), "btn_room1");
    }

    /// <summary>Puts the local role on the spot; its collider touches what lies there on the next physics step.</summary>
    static void StandOn(Vector3 pos)
    {
        Game.CurrRole.SetPos(pos);
        Run(0.1f);
    }

    /// <summary>Eats the biggest food left until the local role reaches level 2.</summary>
    static void GrowToLevel2()
    {
        while (Game.CurrRole.currLevel < 2)
        {
            long before = Data.CurrentPlayer.cur_point;
            ItemBase food = ObjectManager.GetInstance().AllObjects.OfType<FoodItem>()
                .OrderByDescending(f => f.foodInfo.FoodPoint).First();
            StandOn(food.objTran.position);
            Until(() => Data.CurrentPlayer.cur_point > before, "points");
        }
    }

    /// <summary>A message handed to the game's dispatch, as the network layer hands it one.</summary>
    static void Deliver(int id, IExtensible msg)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.NonGeneric.Serialize(ms, msg);
            // The serializer leaves the stream at its end, so it is rewound and Dispatch reads the
            // message from its first byte.
            ms.Position = 0;
            MessageHandlerManager.Instance.Dispatch(id, ms);
        }
    }

    [Fact]
    public void EnteringASingleMatchBuildsTheMapFromTheServersReply()
    {
        EnterSingleMatch();
        oSERVER_ENTER_GAME_AWS info = Data.EnterGameInfo;
        // The local role is a PlayerRole whose serial is the player's ID, standing at the reply's
        // X and Y with z 0.
        Assert.Equal(eObjType.PlayerRole, Game.CurrRole.objType);
        Assert.Equal(Data.CurrentPlayer.ID, Game.CurrRole.serialID);
        oBATTLE_INIT_PLAYER me = info.BattleInitPlayer.Single(p => p.player.id == Data.CurrentPlayer.ID);
        Assert.Equal(new Vector3(me.X, me.Y, 0), Game.CurrRole.objTran.position);
        Assert.Contains(info.BattleInitPlayer, p => p.player.id != Data.CurrentPlayer.ID);
        // Every food and prop of the reply is on the map, but for those the local role took where it stood.
        Until(() => info.BattleInitFood.Count(f => Live(f.FoodSerialID)) + Data.CurrentPlayer.kill_food == info.BattleInitFood.Count
            && info.BattleInitItem.Count(i => Live(i.ItemSerialID)) + (Game.CurrRole.currProp != null ? 1 : 0) == info.BattleInitItem.Count, "food and props");
        foreach (oBATTLE_INIT_FOOD food in info.BattleInitFood.Where(f => Live(f.FoodSerialID)))
        {
            ObjectManager.GetInstance().GetItemByUnitId(food.FoodSerialID, out ItemBase item);
            Assert.Equal(eObjType.Food, item.objType);
            Assert.Equal(food.FoodID, item.staticID);
            Assert.Equal(new Vector3(food.X, food.Y, 0), item.objTran.position);
        }

        UIMainGame ui = Window<UIMainGame>(WindowID.WindowID_MainGame);
        Assert.True(ui.gameObject.activeSelf);
        // The map list holds one entry per player of the reply plus one for every food and prop
        // still registered.
        Assert.Equal(info.BattleInitPlayer.Count + ObjectManager.GetInstance().AllObjects.Count(o => o is FoodItem || o is PropItem), ui.mapItemList.Count);
        string shown = ui.txt_Time.text;
        // After 1.5 seconds of play the clock text must have changed, which shows the clock is
        // running.
        Run(1.5f);
        Assert.NotEqual(shown, ui.txt_Time.text);
        // The rank row at index 5 shows the local player's name.
        Assert.Equal(Data.CurrentPlayer.name, ui.gameRankItem[5].NickName.text);
    }

    [Fact]
    public void TheTeamRoomOpensFromHundredKillsAndShowsTheTeamScores()
    {
        UIMatchRoom room = OpenMatchRoom();
        // A locked room shows tran_unlockView, and clicking it starts no match: after half a
        // second there is still no GameCtrl.
        Assert.True(Part(room, "tran_unlockView").activeSelf);
        Host.Click(Part(room, "btn_room2"));
        Run(0.5f);
        Assert.True(GameCtrl.Instance == null);

        // What 100 kills in total give the player.
        PersonalSettingData.GetInstance().IsTeamUnlock = true;
        EnterMatch(room, "btn_room2");
        // The scene config named by the reply gives the match type, the camp count the team rows
        // must match and the Victory figure the condition text must show.
        SCENE scene = CoreStaticData.GetInstance().sceneDic[Data.EnterGameInfo.scene_config_id];
        Assert.Equal(eMatchType.match_type_team, (eMatchType)scene.match_type);
        Assert.Equal(eWinCondition.TeamPoint, Game.currWinCondition);
        UIMainGame ui = Window<UIMainGame>(WindowID.WindowID_MainGame);
        Assert.True(ui.obj_TeamBattleView.activeSelf);
        Assert.False(ui.obj_SingleBattleView.activeSelf);
        Assert.Equal(scene.camp_count, ui.teamItemList.Count);
        Assert.Contains(scene.Victory.ToString(), ui.txt_condition.text);
        // The local role carries the team tag the server gave the player.
        Assert.Equal(Data.CurrentPlayer.team_tag, Game.CurrRole.teamTag);
        // The rows share out every player's points and the own points show below, refreshed twice a second.
        Until(() => ui.teamItemList.Sum(t => long.Parse(t.txt_Score.text)) == Data.GetAllPlayers().Sum(p => p.cur_point)
            && ui.txt_currPoint.text.EndsWith(Data.CurrentPlayer.cur_point.ToString()), "team scores");
    }

    [Fact]
    public void PressingMovesTheRoleAndItsPositionsReachTheServer()
    {
        EnterSingleMatch();
        RoleBase role = Game.CurrRole;
        Vector3 start = role.objTran.position;
        // The fixed stick sits at 15% of the width: a press at the right edge heads right.
        Host.Press(Screen.width, Screen.height * 0.25f);
        Run(0.5f);
        Assert.Equal(eMoveState.move, role.roleMoveState);
        Assert.True(role.objTran.position.x > start.x);
        // The y staying equal to three decimals shows the heading had no vertical part.
        Assert.Equal(start.y, role.objTran.position.y, 3);

        Host.Release();
        // A second after the release the role stands idle.
        Run(1f);
        Assert.Equal(eMoveState.idle, role.roleMoveState);
        // The camera has caught up with the role.
        Assert.InRange(Camera.main.transform.position.x - role.objTran.position.x, -1f, 1f);
        Assert.InRange(Camera.main.transform.position.y - role.objTran.position.y, -1f, 1f);
    }

    [Fact]
    public void ASmoothChangeOnACameraWithNoFunctionYetEasesToIt()
    {
        // Set up as GameCtrl.FollowRole sets up the main camera, but with no function started.
        GameObject cam = new GameObject("SideCamera");
        cam.AddComponent<Camera>();
        cam.SetActive(false);
        CameraCtrl ctrl = cam.AddComponent<CameraCtrl>();
        ctrl.CameraName = "SideCamera";
        BattleTopCamera top = ScriptableObject.CreateInstance<BattleTopCamera>();
        ctrl.cameraInfos.Add(new CameraInfo() { Function = top, type = CameraManager.CameraAnimType.TopFollow, NameID = "Top" });
        cam.SetActive(true);
        // The last argument asks for the smooth change; the controller has no current function
        // yet, so the test checks that the change still lands on Top and logs no errors.
        CameraManager.instance.ChangeCameraFunction("SideCamera", "Top", new GameObject("target").transform, true);
        Run(1.5f);
        Assert.Same(top, ctrl.CurrentFunction);
        Assert.Empty(Host.Errors);
    }

    static bool Live(long serial)
    {
        // A serial is live while ObjectManager still registers it; eaten food and taken props drop
        // out, which the counts in the tests rely on.
        return ObjectManager.GetInstance().IsContainsKey(serial);
    }


    [Fact]
    public void TheFollowingStickHeadsFromWhereThePressBegan()
    {
        EnterSingleMatch();
        // The follow type is chosen after entering the match, so it applies to the presses below.
        PersonalSettingData.GetInstance().MoveCtrlType = eCtrlType.followType;
        RoleBase role = Game.CurrRole;
        Vector3 start = role.objTran.position;
        // A press alone only sets where the stick begins: with no drag the role stays idle.
        Host.Press(600, 300);
        Run(0.2f);
        Assert.Equal(eMoveState.idle, role.roleMoveState);
        // Moving the press 200 pixels up from where it began must head the role straight up, with
        // x unchanged to three decimals.
        Host.Press(600, 500);
        Run(0.3f);
        Host.Release();
        Assert.True(role.objTran.position.y > start.y);
        Assert.Equal(start.x, role.objTran.position.x, 3);
    }

    [Fact]
    public void AReversedRoleRunsAgainstTheStick()
    {
        EnterSingleMatch();
        RoleBase role = Game.CurrRole;
        // An attribute sync for the local role's serial sets attr_reverse to 1; the dispatch acts
        // at once, so reverse is already set on the next line.
        tframework.oSFPID_ATTR_SYNC sync = new tframework.oSFPID_ATTR_SYNC() { obj = new tframework.oObject() { id = role.serialID } };
        sync.obj.attrs.Add(new tframework.oAttribute()
        {
            name = "attr_reverse",
            value = new tframework.oAttrvalue() { type = (int)tframework.oAttrtype.attr_int64, value_int64 = 1 },
        });
        Deliver((int)tframework.SFPID.SFPID_ATTR_SYNC, sync);
        Assert.True(role.reverse);
        float x = role.objTran.position.x;
        // The same right-edge press that moves a normal role right must now move it left.
        Host.Press(Screen.width, Screen.height * 0.25f);
        Run(0.3f);
        Host.Release();
        Assert.True(role.objTran.position.x < x);
    }

    [Fact]
    public void LevelFollowsTheEvolveTableAtItsEdges()
    {
        // Only the static evolve table is read here, so no match is entered.
        RoleEvolveManager evolve = RoleEvolveManager.GetInstance();
        // The FoodPoint of level 1's entry is the threshold into level 2: were it 100, a satiation
        // of 99 gives level 1 and 100 gives level 2.
        int level1 = evolve.GetEvolveByLevel(1).FoodPoint;
        // The table's count is the top level; the entry below it holds the threshold into that
        // level, and no amount, even int.MaxValue, goes past it.
        int last = CoreStaticData.GetInstance().evolveList.Count;
        Assert.Equal(1, evolve.GetLevelBySatiation(0));
        Assert.Equal(1, evolve.GetLevelBySatiation(level1 - 1));
        Assert.Equal(2, evolve.GetLevelBySatiation(level1));
        Assert.Equal(last - 1, evolve.GetLevelBySatiation(evolve.GetEvolveByLevel(last - 1).FoodPoint - 1));
        Assert.Equal(last, evolve.GetLevelBySatiation(evolve.GetEvolveByLevel(last - 1).FoodPoint));
        Assert.Equal(last, evolve.GetLevelBySatiation(int.MaxValue));
    }

    [Fact]
    public void EatingFoodRaisesPointsAndLevel()
    {
        EnterSingleMatch();
        RoleBase role = Game.CurrRole;
        // The first food in the object list is the one whose removal and points are awaited.
        ItemBase food = ObjectManager.GetInstance().AllObjects.OfType<FoodItem>().First();
        long serial = food.serialID;
        long before = Data.CurrentPlayer.cur_point;
        StandOn(food.objTran.position);
        // Food touched where the role was placed may raise the points first: wait for this one's reply too.
        Until(() => !Live(serial) && Data.CurrentPlayer.cur_point >= before + ((FOOD)food.objInfo).FoodPoint, "points");
        // The eaten food is gone from the registry as well.
        Assert.False(ObjectManager.GetInstance().GetItemByUnitId(serial, out ItemBase gone));

        GrowToLevel2();
        // The role's level agrees with the table read at the player's current points.
        Assert.Equal(RoleEvolveManager.GetInstance().GetLevelBySatiation((int)Data.CurrentPlayer.cur_point), role.currLevel);
        Assert.Equal(2, role.currLevel);
    }

    [Fact]
    public void PickingUpAPropFillsTheButtonAndClickingItUsesIt()
    {
        EnterSingleMatch();
        // The role may already be taking one where it was placed.
        Until(() => ObjectManager.GetInstance().AllObjects.OfType<PropItem>().Any(), "a prop");
        StandOn(ObjectManager.GetInstance().AllObjects.OfType<PropItem>().First().objTran.position);
        Until(() => Game.CurrRole.currProp != null, "pick-up");
        // The prop the role holds is the one the server records as owned.
        Assert.Equal(Data.CurrentPlayer.own_item_id, Game.CurrRole.currProp.ItemID);
        UIMainGame ui = Window<UIMainGame>(WindowID.WindowID_MainGame);
        Assert.True(ui.tran_prop.gameObject.activeSelf);
        Assert.Equal(CoreStaticData.GetInstance().GetText(Game.CurrRole.currProp.ItemName), ui.txt_PropName.text);

        Host.Click(Part(ui, "N_Btn_UseProp"));
        // The test waits for the use count to reach 1 and then for the role's prop to clear, after
        // which the prop panel must be hidden.
        Until(() => Data.CurrentPlayer.use_item_count == 1, "use");
        Until(() => Game.CurrRole.currProp == null, "emptied button");
        Assert.False(ui.tran_prop.gameObject.activeSelf);
    }

    [Fact]
    public void AnEmoteShowsOverTheMonster()
    {
        EnterSingleMatch();
        UIMainGame ui = Window<UIMainGame>(WindowID.WindowID_MainGame);
        // Choosing the smile closes the chat view at once; the emote over the role appears later.
        Host.Click(Part(ui, "N_Btn_Chat"));
        Host.Click(Part(ui, "N_Btn_Smile"));
        Assert.False(ui.obj_chatView.activeSelf);
        Image emote = Game.CurrRole.monsterInfo.chatImage;
        Until(() => emote.gameObject.activeSelf, "emote");
        Assert.Equal("emoji01", emote.sprite.name);
    }

    [Fact]
    public void ARefusedRequestFreesTheTriggerSoItIsSentAgain()
    {
        EnterSingleMatch();
        // A food the server does not know: every devour of it is refused.
        Vector3 spot = Game.CurrRole.objTran.position + new Vector3(0, 200, 0);
        // The food is made on the client only, 200 units above the role, under a serial the server
        // never issued.
        CreateObjCenter.GetInstance().CreateFood(1, spot, 987654321);
        int refusals = 0;
        Action<IExtensible> count = null;
        // The callback adds itself again every time it runs, so each later reply still reaches it
        // whatever the true argument does after a call; only refusals for this food are counted.
        count = msg =>
        {
            oSERVER_MSG_DEVOUR_FOOD_AWS aws = (oSERVER_MSG_DEVOUR_FOOD_AWS)msg;
            if (aws.FoodSerialID == 987654321 && aws.code != (int)ErrorCode.ERROR_NO_ERROR)
            {
                refusals++;
            }
            MessageHandlerManager.Instance.AddMsgCallBack((int)ServerProtoID.SERVER_MSG_DEVOUR_FOOD_AWS, count, true);
        };
        MessageHandlerManager.Instance.AddMsgCallBack((int)ServerProtoID.SERVER_MSG_DEVOUR_FOOD_AWS, count, true);
        StandOn(spot);
        // A second refusal proves the trigger was freed after the first and the devour asked for
        // again; the food stays registered throughout.
        Until(() => refusals >= 2, "a second request");
        Assert.True(ObjectManager.GetInstance().IsContainsKey(987654321));
    }

    [Fact]
    public void ARoleWhosePlayerIsNotKnownIsStillBuilt()
    {
        EnterSingleMatch();
        // Static id 1001 is built at (700, -900) under a serial no player of the match has; the
        // role must still be made and registered, and the returned controller must hold that same
        // role.
        Assert.True(CreateObjCenter.GetInstance().CreateRole(1001, new Vector3(700, -900, 0), 987654321, out ObjCtrl ctrl));
        Assert.True(ObjectManager.GetInstance().GetRoleByUnitId(987654321, out RoleBase role));
        Assert.Same(role, ((RoleCtrl)ctrl).role);
    }

    [Fact]
    public void EatingASmallerEnemyCountsAKill()
    {
        EnterSingleMatch();
        GrowToLevel2();
        // The victim must be an other role, alive and still below level 2; First throws if the
        // match has none.
        RoleBase victim = ObjectManager.GetInstance().AllRoles.First(r => r.objType == eObjType.OtherRole && !r.isDie && r.currLevel < 2);
        StandOn(victim.objTran.position);
        // Standing on the victim makes the collision that the server counts in kill_enemy.
        Until(() => Data.CurrentPlayer.kill_enemy == 1, "kill");
        Assert.True(victim.isDie);
        UIMainGame ui = Window<UIMainGame>(WindowID.WindowID_MainGame);
        Assert.True(ui.obj_OchouKillView.gameObject.activeSelf);
        // The kill view's title is text 806 of the static data.
        Assert.Equal(CoreStaticData.GetInstance().GetText(806), ui.text_killTitle.text);
        // A second later the victim's object is hidden.
        Run(1f);
        Assert.False(victim.objTran.gameObject.activeSelf);
    }

    [Fact]
    public void BeingEatenOpensTheReviveViewAndTheReviveRebuildsTheRole()
    {
        EnterSingleMatch();
        RoleBase me = Game.CurrRole;
        RoleBase killer = ObjectManager.GetInstance().AllRoles.First(r => r.objType == eObjType.OtherRole);
        // The death is delivered as a built message with any other role as the killer, so no fight
        // is needed.
        Deliver((int)ServerProtoID.SERVER_MSG_DEVOUR_ENEMY_AWS, new oSERVER_MSG_DEVOUR_ENEMY_AWS()
        {
            code = (int)ErrorCode.ERROR_NO_ERROR, KillAccount = killer.serialID, KilledAccount = me.serialID,
        });
        UIMainGame ui = Window<UIMainGame>(WindowID.WindowID_MainGame);
        Assert.True(me.isDie);
        Assert.True(ui.obj_ResurView.activeSelf);
        // The killer is now marked as an enemy of the local player.
        Assert.True(Game.IsMyEnemy(killer.serialID));
        // The revive image takes no clicks until the revive wait has passed; half a second beyond
        // it, it does.
        Assert.False(ui.img_Resur.raycastTarget);
        Run(Game.ReliveWaitTime + 0.5f);
        Assert.True(ui.img_Resur.raycastTarget);

        // The revive reply for the local serial places the role at (700, -900).
        Deliver((int)ServerProtoID.SERVER_MSG_PLAYER_REVIVE_AWS, new oSERVER_MSG_PLAYER_REVIVE_AWS()
        {
            code = (int)ErrorCode.ERROR_NO_ERROR, Account = me.serialID, X = 700, Y = -900,
        });
        RoleBase revived = Game.CurrRole;
        // The revive builds a new role object rather than reusing the dead one, registers it under
        // the same serial and gives it a map point.
        Assert.NotSame(me, revived);
        Assert.False(revived.isDie);
        Assert.True(revived.objTran.gameObject.activeSelf);
        Assert.Equal(new Vector3(700, -900, 0), revived.objTran.position);
        Assert.True(ObjectManager.GetInstance().GetRoleByUnitId(me.serialID, out RoleBase registered));
        Assert.Same(revived, registered);
        Assert.NotNull(revived.mapPoint);
    }
}
