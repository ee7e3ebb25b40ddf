// Stand-in for the game's server: match rooms. A match holds the players and a few idle robots on a
// map from the scene table, with food, items and plots from the map, food, item, plot and buff
// tables, and ends with the settlement when the scene's time is up or a team reaches its Victory points.
using System;
using System.Collections.Generic;
using System.Linq;
using monster;
using ProtoBuf;
using tframework;

namespace GameServer
{
    /// <summary>A player or robot in a match. A player's attributes are its account's.</summary>
    internal class Fighter
    {
        private static long nextRobotId = 900001;

        public readonly long Id;
        public readonly Account Account;
        public readonly Dictionary<string, object> Attrs;
        public int Team;
        public int X;
        public int Y;
        public bool Dead;
        /// <summary>When a move of this fighter was last received and last logged (ms).</summary>
        public long MovedAt;
        public long MoveLoggedAt;

        public Fighter(Account account)
        {
            Account = account;
            Id = account != null ? account.Id : nextRobotId++;
            Attrs = account != null ? account.Attrs : new Dictionary<string, object>();
        }

        public bool IsRobot
        {
            get { return Account == null; }
        }

        public int Level
        {
            get { return RoleEvolveManager.GetInstance().GetLevelBySatiation((int)Get("cur_point")); }
        }

        public long Get(string name)
        {
            return Attrs.TryGetValue(name, out object v) && !(v is string) ? Convert.ToInt64(v) : 0;
        }

        public void Set(string name, object value)
        {
            Attrs[name] = value;
        }

        public void Add(string name, long amount)
        {
            Attrs[name] = Math.Max(0, Get(name) + amount);
        }

        public void MoveTo(int x, int y)
        {
            X = x;
            Y = y;
            Set("attr_pos", x + "|" + y);
            Set("x", (float)x);
            Set("y", (float)y);
        }
    }

    /// <summary>One match room; all of it runs on the server's loop thread.</summary>
    internal class Match
    {
        private static long nextId = 1;

        /// <summary>Buff attr (BUFF.attr) → the player flag attribute it holds up.</summary>
        private static readonly Dictionary<int, string> Flags = new Dictionary<int, string>()
        {
            { 3, "attr_reverse" }, { 4, "attr_invincible" }, { 5, "attr_anchorage" }, { 6, "attr_cloaking" },
        };

        private readonly Server server;
        private readonly Dictionary<long, oBATTLE_INIT_FOOD> foods = new Dictionary<long, oBATTLE_INIT_FOOD>();
        private readonly Dictionary<long, oBATTLE_INIT_ITEM> items = new Dictionary<long, oBATTLE_INIT_ITEM>();
        private readonly List<oBATTLE_INIT_PLOT> plots = new List<oBATTLE_INIT_PLOT>();
        private long nextSerial = 1;

        public readonly long Id = nextId++;
        public readonly SCENE Scene;
        public readonly MAP Map;
        public readonly long EndAt;
        public readonly List<Fighter> Fighters = new List<Fighter>();
        public bool Over;

        /// <summary>Lays out the map (food, items, fixed plots), adds the robots and starts the plot timers.</summary>
        public Match(Server server, SCENE scene, MAP map)
        {
            this.server = server;
            Scene = scene;
            Map = map;
            EndAt = server.Now + Seconds(scene.MatchTime, 180);
            // Foods is "foodId:count,foodId:count...".
            List<int> foodSpec = Data.Ints(map.Foods);
            for (int i = 0; i + 1 < foodSpec.Count; i += 2)
            {
                for (int n = 0; n < foodSpec[i + 1] && Data.Tables.foodDic.ContainsKey(foodSpec[i]); n++)
                {
                    SpawnFood(foodSpec[i], false);
                }
            }
            for (int i = 0; i < map.MaxItemCount; i++)
            {
                SpawnItem(false);
            }
            foreach (int plotId in map.OpenPlot ?? new int[0])
            {
                if (Data.Tables.plotDic.TryGetValue(plotId, out PLOT plot))
                {
                    StartPlot(plot);
                }
            }
            int robots = IsTeam ? Camps * 2 - 1 : 3;
            if (scene.MaxPlayer > 1)
            {
                robots = Math.Min(robots, scene.MaxPlayer - 1);
            }
            for (int i = 0; i < robots; i++)
            {
                Fighters.Add(NewRobot());
            }
        }

        public bool IsTeam
        {
            get { return Scene.match_type == (int)eMatchType.match_type_team; }
        }

        private int Camps
        {
            get { return Math.Max(2, Scene.camp_count); }
        }

        /// <summary>Open for late joiners while time is left and the scene's player cap allows.</summary>
        public bool CanJoin
        {
            get
            {
                int humans = Fighters.Count(f => !f.IsRobot);
                return !Over && EndAt - server.Now > 10000 && (Scene.MaxPlayer <= 0 || humans < Scene.MaxPlayer);
            }
        }

        /// <summary>The players still in this match (not one who has left for another).</summary>
        private IEnumerable<Fighter> Players
        {
            get { return Fighters.Where(f => !f.IsRobot && f.Account.Match == this); }
        }

        public Fighter Find(long id)
        {
            return Fighters.Find(f => f.Id == id);
        }

        /// <summary>A table time in seconds (0 or less: the fallback) as milliseconds.</summary>
        private static long Seconds(float value, float fallback)
        {
            return (long)((value > 0 ? value : fallback) * 1000);
        }

        /// <summary>A random point on the map, away from its edges.</summary>
        private (int x, int y) RandomPos()
        {
            int w = Map.MapWidth > 0 ? Map.MapWidth : 2000;
            int h = Map.MapHeight > 0 ? Map.MapHeight : 2000;
            return (server.Roll(w / 20, w - w / 20), -server.Roll(h / 20, h - h / 20));
        }

        private Fighter NewRobot()
        {
            Fighter robot = new Fighter(null);
            foreach (string counter in Account.Counters.Concat(Account.BattleCounters))
            {
                robot.Set(counter, 0L);
            }
            List<MONSTER> monsters = Data.Tables.monsterList;
            MONSTER monster = monsters[server.Roll(0, monsters.Count)];
            List<NAME> names = Data.Tables.nameList;
            robot.Set("attr_name", names.Count > 0 ? names[server.Roll(0, names.Count)].NickName : "Robot " + robot.Id);
            robot.Set("attr_curr_cardid", (long)monster.MonsterID);
            robot.Set("skinid", (long)monster.DefaultSkin);
            robot.Set("attr_speed", Data.SpeedOf(monster.MonsterID));
            robot.Set("attr_lv", 1L);
            Place(robot);
            return robot;
        }

        /// <summary>
        /// The starting weight, the team with the fewest members (before the fighter is in Fighters)
        /// and a random place.
        /// </summary>
        private void Place(Fighter f)
        {
            f.Set("cur_point", (long)Data.Init.InitialWeight);
            f.Set("cur_point_max", (long)Data.Init.InitialWeight);
            f.Team = IsTeam ? TeamWithFewest() : 0;
            f.Set("attr_team_tag", (long)f.Team);
            (int x, int y) = RandomPos();
            f.MoveTo(x, y);
        }

        private int TeamWithFewest()
        {
            return Enumerable.Range(0, Camps).OrderBy(t => Fighters.Count(f => f.Team == t)).First();
        }

        /// <summary>
        /// The player enters: battle counters start over, the others get the enter push and the
        /// player the whole match state.
        /// </summary>
        public void Join(Account a)
        {
            Fighter f = new Fighter(a);
            foreach (string counter in Account.BattleCounters)
            {
                f.Set(counter, 0L);
            }
            Place(f);
            Fighters.Add(f);
            a.Match = this;
            Server.Log(a.Name + " joins match " + Id + " at " + f.X + "," + f.Y + "; in it: "
                + string.Join(", ", Fighters.Where(o => o != f).Select(o => o.Attrs["attr_name"] + " " + o.X + "," + o.Y)));
            oSERVER_ENTER_GAME_PUSH push = new oSERVER_ENTER_GAME_PUSH();
            push.code = (int)ErrorCode.ERROR_NO_ERROR;
            push.BattleInitPlayer = InitOf(f);
            Broadcast(ServerProtoID.SERVER_ENTER_GAME_PUSH, push, f);
            SendState(a);
        }

        /// <summary>The player leaves for another match; a match without players closes.</summary>
        public void Leave(Account a)
        {
            Fighters.RemoveAll(f => f.Account == a);
            a.Match = null;
            if (!Fighters.Any(f => !f.IsRobot))
            {
                Over = true;
                server.Close(this);
            }
        }

        /// <summary>The enter-game reply: scene, map objects, every fighter and the time left.</summary>
        public void SendState(Account a)
        {
            oSERVER_ENTER_GAME_AWS aws = new oSERVER_ENTER_GAME_AWS();
            aws.code = (int)ErrorCode.ERROR_NO_ERROR;
            aws.scene_config_id = Scene.SceneID;
            aws.SceneID = Id;
            aws.LeftTime = (int)Math.Max(0, EndAt - server.Now);
            aws.BattleInitPlayer.AddRange(Fighters.Select(InitOf));
            aws.BattleInitItem.AddRange(items.Values);
            aws.BattleInitFood.AddRange(foods.Values);
            aws.BattleInitPlot.AddRange(plots);
            a.Send(ServerProtoID.SERVER_ENTER_GAME_AWS, aws);
        }

        private static oBATTLE_INIT_PLAYER InitOf(Fighter f)
        {
            return new oBATTLE_INIT_PLAYER() { player = Obj.Full(f.Id, f.Attrs), X = f.X, Y = f.Y };
        }

        /// <summary>Sends to every player still in this match, except one.</summary>
        private void Broadcast(ServerProtoID id, IExtensible msg, Fighter except = null)
        {
            foreach (Fighter f in Players)
            {
                if (f != except)
                {
                    f.Account.Send(id, msg);
                }
            }
        }

        /// <summary>Attribute sync of a fighter to everyone in the match.</summary>
        private void Sync(Fighter f, params string[] names)
        {
            oSFPID_ATTR_SYNC sync = new oSFPID_ATTR_SYNC();
            sync.obj = Obj.Some(f.Id, f.Attrs, names);
            foreach (Fighter other in Players)
            {
                other.Account.Link?.Send((int)SFPID.SFPID_ATTR_SYNC, sync);
            }
        }

        private void AddPoints(Fighter f, long points)
        {
            f.Add("cur_point", points);
            f.Set("cur_point_max", Math.Max(f.Get("cur_point_max"), f.Get("cur_point")));
            // A team at the scene's Victory points ends the match, after this change is synced.
            if (IsTeam && Scene.Victory > 0 && TeamPoints(f.Team) >= Scene.Victory)
            {
                After(0, Settle);
            }
        }

        private long TeamPoints(int team)
        {
            return Fighters.Where(f => f.Team == team).Sum(f => f.Get("cur_point"));
        }

        /// <summary>A food of that id at a random place; after the start it is pushed as a refresh.</summary>
        private void SpawnFood(int foodId, bool push)
        {
            (int x, int y) = RandomPos();
            oBATTLE_INIT_FOOD food = new oBATTLE_INIT_FOOD() { FoodSerialID = nextSerial++, FoodID = foodId, X = x, Y = y };
            foods.Add(food.FoodSerialID, food);
            if (push)
            {
                oSERVER_MSG_REFURBISH_FOOD_PUSH refresh = new oSERVER_MSG_REFURBISH_FOOD_PUSH()
                {
                    code = (int)ErrorCode.ERROR_NO_ERROR, FoodSerialID = food.FoodSerialID, FoodID = foodId, X = x, Y = y,
                };
                Broadcast(ServerProtoID.SERVER_MSG_REFURBISH_FOOD_PUSH, refresh);
            }
        }

        /// <summary>An item picked by the item table's Probability weights, at a random place.</summary>
        private void SpawnItem(bool push)
        {
            List<ITEM> all = Data.Tables.itemDic.Values.ToList();
            if (all.Count == 0)
            {
                return;
            }
            int total = all.Sum(i => Math.Max(1, i.Probability));
            int roll = server.Roll(0, total);
            ITEM pick = all.First(i => (roll -= Math.Max(1, i.Probability)) < 0);
            (int x, int y) = RandomPos();
            oBATTLE_INIT_ITEM item = new oBATTLE_INIT_ITEM() { ItemSerialID = nextSerial++, ItemID = pick.ItemID, X = x, Y = y };
            items.Add(item.ItemSerialID, item);
            if (push)
            {
                oSERVER_MSG_REFURBISH_ITEM_PUSH refresh = new oSERVER_MSG_REFURBISH_ITEM_PUSH()
                {
                    code = (int)ErrorCode.ERROR_NO_ERROR, ItemSerialID = item.ItemSerialID, ItemID = item.ItemID, X = x, Y = y,
                };
                Broadcast(ServerProtoID.SERVER_MSG_REFURBISH_ITEM_PUSH, refresh);
            }
        }

        /// <summary>Runs act after delayMs unless the match is over by then.</summary>
        private void After(long delayMs, Action act)
        {
            server.After(delayMs, () =>
            {
                if (!Over)
                {
                    act();
                }
            });
        }

        /// <summary>
        /// A plot with MaxCount 0 stands on the map and fires in place every TriggerInterval; the
        /// others appear at a random place every RefreshInterval. TriggerDelay later it hits the
        /// fighters inside its radii with its magic (buffs).
        /// </summary>
        private void StartPlot(PLOT plot)
        {
            if (plot.MaxCount == 0)
            {
                (int x, int y) = RandomPos();
                oBATTLE_INIT_PLOT fixedPlot = new oBATTLE_INIT_PLOT() { PlotID = plot.PlotID, PlotSerialID = nextSerial++, X = x, Y = y };
                plots.Add(fixedPlot);
                Action fire = null;
                fire = () =>
                {
                    oSERVER_MSG_PLOT_TRIGGER_FIXED_PUSH push = new oSERVER_MSG_PLOT_TRIGGER_FIXED_PUSH();
                    push.code = (int)ErrorCode.ERROR_NO_ERROR;
                    push.serial_id.Add(fixedPlot.PlotSerialID);
                    Broadcast(ServerProtoID.SERVER_MSG_PLOT_TRIGGER_FIXED_PUSH, push);
                    After(Seconds(plot.TriggerDelay, 0.001f), () => PlotHit(plot, x, y));
                    After(Seconds(plot.TriggerInterval, 20), fire);
                };
                After(Seconds(plot.TriggerInterval, 20), fire);
            }
            else
            {
                Action fire = null;
                fire = () =>
                {
                    (int x, int y) = RandomPos();
                    oSERVER_MSG_PLOT_TRIGGER_PUSH push = new oSERVER_MSG_PLOT_TRIGGER_PUSH()
                    {
                        code = (int)ErrorCode.ERROR_NO_ERROR, PlotID = plot.PlotID, X = x, Y = y,
                    };
                    Broadcast(ServerProtoID.SERVER_MSG_PLOT_TRIGGER_PUSH, push);
                    After(Seconds(plot.TriggerDelay, 0.001f), () => PlotHit(plot, x, y));
                    After(Seconds(plot.RefreshInterval, 30), fire);
                };
                After(Seconds(plot.RefreshInterval, 30), fire);
            }
        }

        private void PlotHit(PLOT plot, int x, int y)
        {
            float rx = Math.Max(1, plot.PlotWidthRadius);
            float ry = Math.Max(1, plot.PlotHeightRadius);
            List<Fighter> hit = Fighters.FindAll(f => !f.Dead && Math.Pow((f.X - x) / rx, 2) + Math.Pow((f.Y - y) / ry, 2) <= 1);
            oSERVER_MSG_PLOT_HIT_PUSH push = new oSERVER_MSG_PLOT_HIT_PUSH();
            push.code = (int)ErrorCode.ERROR_NO_ERROR;
            push.PoltID = plot.PlotID;
            push.Account.AddRange(hit.Select(f => f.Id));
            Broadcast(ServerProtoID.SERVER_MSG_PLOT_HIT_PUSH, push);
            foreach (int magic in plot.MagicID ?? new int[0])
            {
                ApplyBuff(magic, hit);
            }
        }

        /// <summary>
        /// Applies the buff (BUFF row) to the targets for its duration, with the apply and remove
        /// pushes. A harmful buff (profitable 0) on an invincible target is immune instead.
        /// </summary>
        private void ApplyBuff(int buffId, List<Fighter> targets)
        {
            if (!Data.Tables.buffDic.TryGetValue(buffId, out BUFF buff) || targets.Count == 0)
            {
                return;
            }
            List<Fighter> hit = new List<Fighter>();
            foreach (Fighter t in targets)
            {
                if (buff.profitable == 0 && t.Get("attr_invincible") > 0)
                {
                    Broadcast(ServerProtoID.SERVER_MSG_BUFF_IMMUNE_PUSH, new oSERVER_MSG_BUFF_IMMUNE_PUSH() { Account = t.Id });
                }
                else
                {
                    hit.Add(t);
                }
            }
            if (hit.Count == 0)
            {
                return;
            }
            oSERVER_MSG_BUFF_APPLY_PUSH apply = new oSERVER_MSG_BUFF_APPLY_PUSH() { configid = buff.id, objectid = nextSerial++ };
            apply.targets.AddRange(hit.Select(t => t.Id));
            Broadcast(ServerProtoID.SERVER_MSG_BUFF_APPLY_PUSH, apply);
            hit.ForEach(t => Hold(t, buff, 1));
            After(Seconds(buff.duration, 5), () =>
            {
                oSERVER_MSG_BUFF_REMOVE_PUSH remove = new oSERVER_MSG_BUFF_REMOVE_PUSH() { objectid = apply.objectid };
                remove.targets.AddRange(apply.targets);
                Broadcast(ServerProtoID.SERVER_MSG_BUFF_REMOVE_PUSH, remove);
                hit.ForEach(t => Hold(t, buff, -1));
            });
        }

        /// <summary>
        /// What a buff does to a fighter while it lasts (on 1, then -1): attr 1 sets the speed to
        /// value percent of the monster's base speed, attr 2 takes value levels off at once, attrs
        /// 3 to 6 hold up their flag attribute.
        /// </summary>
        private void Hold(Fighter t, BUFF buff, int on)
        {
            if (Flags.TryGetValue(buff.attr, out string flag))
            {
                t.Add(flag, on);
                Sync(t, flag);
            }
            else if (buff.attr == 1 && buff.value > 0)
            {
                long speed = Data.SpeedOf((int)t.Get("attr_curr_cardid"));
                t.Set("attr_speed", on > 0 ? speed * buff.value / 100 : speed);
                Sync(t, "attr_speed");
            }
            else if (buff.attr == 2 && buff.value > 0 && on > 0)
            {
                int level = Math.Max(1, t.Level - buff.value);
                EVOLVE row = Data.Tables.evolveList.Find(e => e.EvolveLv == level - 1);
                long floor = level == 1 || row == null ? Data.Init.InitialWeight : row.FoodPoint;
                t.Set("cur_point", Math.Min(t.Get("cur_point"), floor));
                Sync(t, "cur_point");
            }
        }

        /// <summary>Points from the food table; the food comes back after its refresh time.</summary>
        public void DevourFood(Fighter f, oCLIENT_MSG_DEVOUR_FOOD_REQ req)
        {
            foods.TryGetValue(req.FoodSerialID, out oBATTLE_INIT_FOOD food);
            FOOD row = null;
            bool ok = !f.Dead && food != null && Data.Tables.foodDic.TryGetValue(food.FoodID, out row);
            oSERVER_MSG_DEVOUR_FOOD_AWS aws = new oSERVER_MSG_DEVOUR_FOOD_AWS()
            {
                code = (int)(ok ? ErrorCode.ERROR_NO_ERROR : ErrorCode.ERROR_DEVOUR_FOOD), Account = f.Id, FoodSerialID = req.FoodSerialID,
            };
            if (!ok)
            {
                f.Account.Send(ServerProtoID.SERVER_MSG_DEVOUR_FOOD_AWS, aws);
                return;
            }
            foods.Remove(food.FoodSerialID);
            Broadcast(ServerProtoID.SERVER_MSG_DEVOUR_FOOD_AWS, aws);
            AddPoints(f, row.FoodPoint);
            f.Add("kill_food", 1);
            Sync(f, "cur_point", "cur_point_max", "kill_food");
            List<int> refresh = Data.Ints(row.RefreshFoodTime);
            After(Seconds(refresh.Count > 0 ? refresh[0] : 0, 5), () => SpawnFood(row.FoodID, true));
        }

        /// <summary>One item at a time; a picked item comes back after the map's refresh time.</summary>
        public void PickupItem(Fighter f, oCLIENT_MSG_PICKUP_ITEM_REQ req)
        {
            items.TryGetValue(req.ItemSerialID, out oBATTLE_INIT_ITEM item);
            bool ok = !f.Dead && item != null && f.Get("own_item_id") == 0;
            oSERVER_MSG_PICKUP_ITEM_AWS aws = new oSERVER_MSG_PICKUP_ITEM_AWS()
            {
                code = (int)(ok ? ErrorCode.ERROR_NO_ERROR : ErrorCode.ERROR_PICKUP_ITEM), Account = f.Id, ItemSerialID = req.ItemSerialID,
            };
            if (!ok)
            {
                f.Account.Send(ServerProtoID.SERVER_MSG_PICKUP_ITEM_AWS, aws);
                return;
            }
            items.Remove(item.ItemSerialID);
            Broadcast(ServerProtoID.SERVER_MSG_PICKUP_ITEM_AWS, aws);
            f.Set("own_item_id", (long)item.ItemID);
            Sync(f, "own_item_id");
            List<int> refresh = Data.Ints(Map.RefreshItemTime);
            After(Seconds(refresh.Count > 0 ? refresh[0] : 0, 10), () => SpawnItem(true));
        }

        /// <summary>The held item is used on the listed targets (none when the list is empty): the reply to all, then its magic.</summary>
        public void UseItem(Fighter f, oCLIENT_MSG_USE_ITEM_REQ req)
        {
            bool ok = !f.Dead && req.ItemID != 0 && f.Get("own_item_id") == req.ItemID && Data.Tables.itemDic.ContainsKey(req.ItemID);
            oSERVER_MSG_USE_ITEM_AWS aws = new oSERVER_MSG_USE_ITEM_AWS() { ItemID = req.ItemID };
            aws.code = (int)(ok ? ErrorCode.ERROR_NO_ERROR : ErrorCode.ERROR_UNKNOWN);
            if (!ok)
            {
                f.Account.Send(ServerProtoID.SERVER_MSG_USE_ITEM_AWS, aws);
                return;
            }
            List<Fighter> targets = req.WhoID.Select(Find).Where(t => t != null && !t.Dead).Distinct().ToList();
            aws.WhoID.AddRange(targets.Select(t => t.Id));
            f.Set("own_item_id", 0L);
            f.Add("use_item_count", 1);
            Broadcast(ServerProtoID.SERVER_MSG_USE_ITEM_AWS, aws);
            Sync(f, "own_item_id", "use_item_count");
            ApplyBuff(Data.Tables.itemDic[req.ItemID].MagicID, targets);
        }

        /// <summary>Only a bigger (higher level) role eats a smaller one, never an invincible one or a teammate.</summary>
        public void DevourEnemy(Fighter f, oCLIENT_MSG_DEVOUR_ENEMY_REQ req)
        {
            Fighter victim = Find(req.KilledAccount);
            bool ok = !f.Dead && victim != null && victim != f && !victim.Dead && f.Level > victim.Level
                && victim.Get("attr_invincible") == 0 && !(IsTeam && victim.Team == f.Team);
            oSERVER_MSG_DEVOUR_ENEMY_AWS aws = new oSERVER_MSG_DEVOUR_ENEMY_AWS()
            {
                code = (int)(ok ? ErrorCode.ERROR_NO_ERROR : ErrorCode.ERROR_DEVOUR_ENEMY), KillAccount = f.Id, KilledAccount = req.KilledAccount,
            };
            if (!ok)
            {
                f.Account.Send(ServerProtoID.SERVER_MSG_DEVOUR_ENEMY_AWS, aws);
                return;
            }
            victim.Dead = true;
            Broadcast(ServerProtoID.SERVER_MSG_DEVOUR_ENEMY_AWS, aws);
            EVOLVE row = Data.Tables.evolveList.Find(e => e.EvolveLv == victim.Level);
            AddPoints(f, row != null && row.DevourPoint > 0 ? row.DevourPoint : victim.Get("cur_point") / 2);
            f.Add("kill_enemy", 1);
            f.Add("kill_streak", 1);
            f.Set("kill_streakmax", Math.Max(f.Get("kill_streakmax"), f.Get("kill_streak")));
            victim.Add("killed_enemy", 1);
            victim.Set("kill_streak", 0L);
            Sync(f, "cur_point", "cur_point_max", "kill_enemy", "kill_streak", "kill_streakmax");
            Sync(victim, "killed_enemy", "kill_streak");
            Server.Log(f.Attrs["attr_name"] + " eats " + victim.Attrs["attr_name"] + " (kills " + f.Get("kill_enemy") + ")");
            if (victim.IsRobot)
            {
                After(5000, () => Revive(victim));
            }
        }

        public void ReviveRequest(Fighter f, oCLIENT_MSG_PLAYER_REVIVE_REQ req)
        {
            if (f.Dead && req.Account == f.Id)
            {
                Revive(f);
                return;
            }
            oSERVER_MSG_PLAYER_REVIVE_AWS aws = new oSERVER_MSG_PLAYER_REVIVE_AWS()
            {
                code = (int)ErrorCode.ERROR_REVIVE_ERROR, Account = req.Account, X = f.X, Y = f.Y,
            };
            f.Account.Send(ServerProtoID.SERVER_MSG_PLAYER_REVIVE_AWS, aws);
        }

        /// <summary>Back at the starting weight at a random place, with the map's revive magic.</summary>
        private void Revive(Fighter f)
        {
            f.Dead = false;
            f.Set("cur_point", (long)Data.Init.InitialWeight);
            (int x, int y) = RandomPos();
            f.MoveTo(x, y);
            Server.Log(f.Attrs["attr_name"] + " revives at " + x + "," + y);
            oSERVER_MSG_PLAYER_REVIVE_AWS aws = new oSERVER_MSG_PLAYER_REVIVE_AWS()
            {
                code = (int)ErrorCode.ERROR_NO_ERROR, Account = f.Id, X = x, Y = y,
            };
            Broadcast(ServerProtoID.SERVER_MSG_PLAYER_REVIVE_AWS, aws);
            Sync(f, "cur_point");
            ApplyBuff(Map.ReviveMagicID, new List<Fighter>() { f });
        }

        public void Emote(Fighter f, oCLIENT_MSG_PLAYER_GIF_REQ req)
        {
            oSERVER_MSG_PLAYER_GIF_AWS aws = new oSERVER_MSG_PLAYER_GIF_AWS()
            {
                code = (int)ErrorCode.ERROR_NO_ERROR, Account = f.Id, GifID = req.GifID,
            };
            Broadcast(ServerProtoID.SERVER_MSG_PLAYER_GIF_AWS, aws);
        }

        public void Voice(Fighter f, oCLIENT_MSG_BATTLE_VOICE_REQ req)
        {
            Broadcast(ServerProtoID.SERVER_MSG_BATTLE_VOICE_PUSH, new oSERVER_MSG_BATTLE_VOICE_PUSH() { account = f.Id, content = req.content });
        }

        /// <summary>
        /// The move goes to the others; a point far off the map is corrected (the map's size either
        /// side of the origin bounds it, whichever corner the map's origin is).
        /// </summary>
        public void Move(Fighter f, oCLIENT_MSG_POINT_MOVE req)
        {
            if (f.Dead || req.pos == null)
            {
                return;
            }
            int w = Map.MapWidth > 0 ? Map.MapWidth : 2000;
            int h = Map.MapHeight > 0 ? Map.MapHeight : 2000;
            int x = Math.Clamp(req.pos.x, -w, w);
            int y = Math.Clamp(req.pos.y, -h, h);
            f.MoveTo(x, y);
            // Logged where a walk starts and once a second along it.
            if (server.Now - f.MovedAt >= 300 || server.Now - f.MoveLoggedAt >= 1000)
            {
                f.MoveLoggedAt = server.Now;
                Server.Log(f.Attrs["attr_name"] + " at " + x + "," + y);
            }
            f.MovedAt = server.Now;
            if (x != req.pos.x || y != req.pos.y)
            {
                oSERVER_CORRECTED_POSITION_PUSH fix = new oSERVER_CORRECTED_POSITION_PUSH() { id = f.Id, pos = new oPosition() { x = x, y = y } };
                Broadcast(ServerProtoID.SERVER_CORRECTED_POSITION_PUSH, fix);
            }
            oSERVER_MSG_POINT_MOVE_PUSH push = new oSERVER_MSG_POINT_MOVE_PUSH() { id = f.Id, tick = req.tick, pos = new oPosition() { x = x, y = y } };
            Broadcast(ServerProtoID.SERVER_MSG_POINT_MOVE_PUSH, push, f);
        }

        /// <summary>
        /// Time is up or a team won: ranks by points (teams by the sum of their points), honour from the grade
        /// table's star conditions, totals onto the accounts, then the settlement push.
        /// </summary>
        public void Settle()
        {
            Over = true;
            server.Close(this);
            List<Fighter> order = Fighters.OrderByDescending(f => f.Get("cur_point")).ThenByDescending(f => f.Get("kill_enemy")).ToList();
            oSERVER_GAME_SETTLEMENT_PUSH push = new oSERVER_GAME_SETTLEMENT_PUSH();
            Dictionary<int, int> teamRank = new Dictionary<int, int>();
            if (IsTeam)
            {
                List<int> teams = Enumerable.Range(0, Camps).OrderByDescending(TeamPoints).ToList();
                for (int i = 0; i < teams.Count; i++)
                {
                    teamRank[teams[i]] = i + 1;
                    push.team_settlement.Add(new oBATTLE_TEAM_SETTLEMENT() { Team = teams[i], Rank = i + 1 });
                }
            }
            foreach (Fighter f in order)
            {
                int rank = IsTeam ? teamRank[f.Team] : order.IndexOf(f) + 1;
                int honor = f.IsRobot ? 0 : Honor(f, rank);
                push.BattleRewards.Add(new oBATTLE_GIVE_REWARDS() { Account = f.Id, Rank = rank, Honor = honor });
                if (Players.Contains(f))
                {
                    Record(f, rank, honor);
                }
            }
            foreach (Fighter f in Players)
            {
                f.Account.Send(ServerProtoID.SERVER_GAME_SETTLEMENT_PUSH, push);
                f.Account.Match = null;
            }
            Server.Log("match " + Id + " settled: " + string.Join(", ", order.Select(f => f.Attrs["attr_name"] + " " + f.Get("cur_point"))));
        }

        /// <summary>
        /// Stars from the player's grade: +1 for a rank within the one-star condition, +1 for a
        /// best weight reaching the two-star condition, -1 for a rank at or below the subtract
        /// condition (0: none); never below zero stars.
        /// </summary>
        private int Honor(Fighter f, int rank)
        {
            long stars = f.Get("seasonhonormax");
            GRADE g = RankDataManager.GetInstance().GetGradeDataBySatiation((int)stars);
            if (g == null)
            {
                return 0;
            }
            int one = IsTeam ? g.team_one_star_condition : g.melee_one_star_condition;
            int two = IsTeam ? g.team_two_star_condition : g.melee_two_star_condition;
            int sub = IsTeam ? g.team_subtract_star_conditon : g.melee_subtract_star_conditon;
            int honor = (one > 0 && rank <= one ? 1 : 0) + (two > 0 && f.Get("cur_point_max") >= two ? 1 : 0) - (sub > 0 && rank >= sub ? 1 : 0);
            return (int)Math.Max(honor, -stars);
        }

        /// <summary>The match onto the account's totals and tasks, synced before the settlement push.</summary>
        private void Record(Fighter f, int rank, int honor)
        {
            Account a = f.Account;
            string mode = IsTeam ? "team" : "melee";
            f.Add("seasonhonormax", honor);
            f.Set("historyhonormax", Math.Max(f.Get("historyhonormax"), f.Get("seasonhonormax")));
            f.Add("killtotal", f.Get("kill_enemy"));
            f.Set("weightpointmax", Math.Max(f.Get("weightpointmax"), f.Get("cur_point_max")));
            f.Add(mode + "battlecount", 1);
            if (rank == 1)
            {
                f.Add(mode + "championcount", 1);
            }
            server.Sync(a, "seasonhonormax", "historyhonormax", "killtotal", "weightpointmax", mode + "battlecount", mode + "championcount");
            server.Progress(a, Goal.PlayMatch, 1);
            server.Progress(a, Goal.EatEnemy, f.Get("kill_enemy"));
        }
    }

    public partial class Server
    {
        private readonly List<Match> matches = new List<Match>();

        internal void Close(Match match)
        {
            matches.Remove(match);
        }

        private void RegisterMatch()
        {
            On<oCLIENT_ENTER_GAME_REQ>(ClientProtoID.CLIENT_ENTER_GAME_REQ, OnEnterGame);
            InMatch<oCLIENT_MSG_DEVOUR_FOOD_REQ>(ClientProtoID.CLIENT_MSG_DEVOUR_FOOD_REQ, (m, f, req) => m.DevourFood(f, req));
            InMatch<oCLIENT_MSG_PICKUP_ITEM_REQ>(ClientProtoID.CLIENT_MSG_PICKUP_ITEM_REQ, (m, f, req) => m.PickupItem(f, req));
            InMatch<oCLIENT_MSG_USE_ITEM_REQ>(ClientProtoID.CLIENT_MSG_USE_ITEM_REQ, (m, f, req) => m.UseItem(f, req));
            InMatch<oCLIENT_MSG_DEVOUR_ENEMY_REQ>(ClientProtoID.CLIENT_MSG_DEVOUR_ENEMY_REQ, (m, f, req) => m.DevourEnemy(f, req));
            InMatch<oCLIENT_MSG_PLAYER_REVIVE_REQ>(ClientProtoID.CLIENT_MSG_PLAYER_REVIVE_REQ, (m, f, req) => m.ReviveRequest(f, req));
            InMatch<oCLIENT_MSG_PLAYER_GIF_REQ>(ClientProtoID.CLIENT_MSG_PLAYER_GIF_REQ, (m, f, req) => m.Emote(f, req));
            InMatch<oCLIENT_MSG_BATTLE_VOICE_REQ>(ClientProtoID.CLIENT_MSG_BATTLE_VOICE_REQ, (m, f, req) => m.Voice(f, req));
            InMatch<oCLIENT_MSG_POINT_MOVE>(ClientProtoID.CLIENT_MSG_POINT_MOVE, (m, f, req) => m.Move(f, req));
        }

        /// <summary>A handler for a player in a match; outside a match the request is dropped.</summary>
        private void InMatch<T>(ClientProtoID id, Action<Match, Fighter, T> handler)
        {
            On<T>(id, (a, req) =>
            {
                Fighter f = a.Match != null ? a.Match.Find(a.Id) : null;
                if (f != null)
                {
                    handler(a.Match, f, req);
                }
            });
        }

        /// <summary>
        /// Joins a running match of that scene that has room, or opens a new one on one of the
        /// scene's maps. Robots may not enter.
        /// </summary>
        private void OnEnterGame(Account a, oCLIENT_ENTER_GAME_REQ req)
        {
            Data.Tables.sceneDic.TryGetValue(req.scene_config_id, out SCENE scene);
            List<MAP> maps = scene == null ? new List<MAP>()
                : (scene.Maps ?? new int[0]).Where(Data.Tables.mapDic.ContainsKey).Select(id => Data.Tables.mapDic[id]).ToList();
            if (scene != null && maps.Count == 0)
            {
                maps.AddRange(Data.Tables.mapDic.Values.Take(1));
            }
            ErrorCode code = req.isrobot == eObjectTag.object_tag_robot ? ErrorCode.ERROR_ROBOT_MATCH_NOT_ALLOW
                : maps.Count == 0 ? ErrorCode.ERROR_UNKNOWN
                : ErrorCode.ERROR_NO_ERROR;
            if (code != ErrorCode.ERROR_NO_ERROR)
            {
                oSERVER_ENTER_GAME_AWS refused = new oSERVER_ENTER_GAME_AWS();
                refused.code = (int)code;
                refused.scene_config_id = req.scene_config_id;
                a.Send(ServerProtoID.SERVER_ENTER_GAME_AWS, refused);
                return;
            }
            a.Match?.Leave(a);
            Match match = matches.Find(m => m.Scene == scene && m.CanJoin);
            if (match == null)
            {
                match = new Match(this, scene, maps[Roll(0, maps.Count)]);
                matches.Add(match);
                Log("match " + match.Id + " opened: scene " + scene.SceneID + ", map " + match.Map.MapID);
            }
            match.Join(a);
        }
    }
}
