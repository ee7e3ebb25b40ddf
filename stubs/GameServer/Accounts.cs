// Stand-in for the game's server: accounts (keyed by device id, built from the init table) and the
// menu requests (monsters, skins, sign-in, tasks, mail, ladder reward).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using monster;
using ProtoBuf;
using tframework;

namespace GameServer
{
    /// <summary>Task condition types (TASK.conditiontype, as the task texts read); 2 is sharing, which nothing sends.</summary>
    internal enum Goal
    {
        SignIn = 1,
        PlayMatch = 3,
        EatEnemy = 4,
        OwnMonsters = 5,
    }

    /// <summary>The client's tables, read once through CoreStaticData and XMLSerialization.</summary>
    internal static class Data
    {
        public static CoreStaticData Tables;
        public static INIT Init;

        public static void Load()
        {
            Tables = CoreStaticData.GetInstance();
            Init = Singleton<XMLSerialization>.GetInstance().GetXmlInfoList<INIT>("init")[0];
        }

        /// <summary>Every integer in a table string: "1001,1002" or "1:5;2:3" alike.</summary>
        public static List<int> Ints(string text)
        {
            return Regex.Matches(text ?? "", "-?\\d+").Select(m => int.Parse(m.Value)).ToList();
        }

        /// <summary>The monster's base speed (1000 when the table has none).</summary>
        public static long SpeedOf(int cardId)
        {
            return Tables.monsterDic.TryGetValue(cardId, out MONSTER monster) && monster.BaseSpeed > 0 ? monster.BaseSpeed : 1000;
        }

        /// <summary>The sign-in row for a day count, picked as the sign-in window picks it (weeks of 7).</summary>
        public static SIGNIN SignRow(int days)
        {
            List<SIGNIN> list = Tables.signList;
            if (list.Count == 0)
            {
                return null;
            }
            if (list.Count < 7)
            {
                return list[days % list.Count];
            }
            int index = days - days % 7;
            if (index >= 7)
            {
                index = list.Count - 7;
            }
            return list[index + days % 7];
        }
    }

    /// <summary>Builds the protocol's objects from a name → value attribute set.</summary>
    internal static class Obj
    {
        public static oAttribute Attr(string name, object value)
        {
            oAttrvalue v = new oAttrvalue();
            switch (value)
            {
                case string s:
                    v.type = (int)oAttrtype.attr_string;
                    v.value_string = s;
                    break;
                case float f:
                    v.type = (int)oAttrtype.attr_float;
                    v.value_float = f;
                    break;
                default:
                    v.type = (int)oAttrtype.attr_int64;
                    v.value_int64 = Convert.ToInt64(value);
                    break;
            }
            return new oAttribute() { name = name, value = v };
        }

        /// <summary>
        /// Every attribute by name, and every eEntityAttr key in attr_str_map (the names that are
        /// eEntityAttr members carry their value there too; the rest are "0").
        /// </summary>
        public static oObject Full(long id, Dictionary<string, object> attrs)
        {
            oObject obj = Some(id, attrs, attrs.Keys);
            foreach (eEntityAttr key in Enum.GetValues(typeof(eEntityAttr)))
            {
                attrs.TryGetValue(key.ToString(), out object value);
                obj.attr_str_map.c2list_pair[(int)key] = Convert.ToString(value ?? "0", System.Globalization.CultureInfo.InvariantCulture);
            }
            return obj;
        }

        /// <summary>The named attributes only, as an attribute sync carries them.</summary>
        public static oObject Some(long id, Dictionary<string, object> attrs, IEnumerable<string> names)
        {
            oObject obj = new oObject();
            obj.id = id;
            foreach (string name in names)
            {
                obj.attrs.Add(Attr(name, attrs[name]));
            }
            return obj;
        }
    }

    /// <summary>One account: the character's attributes by name, cards, skins, mails and tasks.</summary>
    internal class Account
    {
        private static long nextId = 10001;

        /// <summary>Attributes every character has (int64, 0 at start) besides the eEntityAttr ones.</summary>
        internal static readonly string[] Counters =
        {
            "diamond", "seasonhonormax", "historyhonormax", "last_dan", "killtotal", "weightpointmax",
            "teamchampioncount", "teambattlecount", "meleechampioncount", "meleebattlecount", "signcount",
            "skinid", "state",  // state 0: in play (ePlayerState.kWatched is a watcher)
        };

        /// <summary>Per-match attributes, reset when a match starts.</summary>
        internal static readonly string[] BattleCounters =
        {
            "cur_point", "cur_point_max", "own_item_id", "kill_food", "kill_enemy", "killed_enemy", "kill_streak",
            "kill_streakmax", "use_item_count", "attr_reverse", "attr_invincible", "attr_anchorage", "attr_cloaking",
        };

        public readonly long Id = nextId++;
        public readonly string Device;
        public string Name;
        public string Token;
        public Link Link;
        public Match Match;
        public DateTime SignedOn;
        public readonly Dictionary<string, object> Attrs = new Dictionary<string, object>();
        public readonly List<oCardInfo> Cards = new List<oCardInfo>();
        public readonly List<int> Skins = new List<int>();
        public readonly List<oMailInfo> Mails = new List<oMailInfo>();
        public readonly List<oTaskInfo> Tasks = new List<oTaskInfo>();

        public Account(string device)
        {
            Device = device;
        }

        public bool HasCharacter
        {
            get { return Name != null; }
        }

        public long Get(string name)
        {
            return Attrs.TryGetValue(name, out object v) && !(v is string) ? Convert.ToInt64(v) : 0;
        }

        public void Set(string name, object value)
        {
            Attrs[name] = value;
        }

        public oCardInfo Card(int cardId)
        {
            return Cards.Find(c => c.CardID == cardId);
        }

        public void Send(ServerProtoID id, IExtensible msg)
        {
            Link?.Send((int)id, msg);
        }
    }

    public partial class Server
    {
        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private DateTime day = DateTime.Now.Date;
        private long nextMailId = 1;

        /// <summary>Accounts that have a character (the ladder).</summary>
        internal IEnumerable<Account> Characters
        {
            get { return accounts.Values.Where(a => a.HasCharacter); }
        }

        private void LoadTables()
        {
            Data.Load();
        }

        /// <summary>The character push (code "no character" for a new device), then the four lists.</summary>
        private void SendCharacter(Account a)
        {
            oSERVER_MSG_CHARACTER_INFO_PUSH push = new oSERVER_MSG_CHARACTER_INFO_PUSH();
            push.ServerTime = UnixMs;
            if (!a.HasCharacter)
            {
                push.code = (int)CharacterInfoErrorCode.CHA_INFO_NO_CHA;
                a.Send(ServerProtoID.SERVER_MSG_CHARACTER_INFO_PUSH, push);
                return;
            }
            push.code = (int)ErrorCode.ERROR_NO_ERROR;
            push.player = Obj.Full(a.Id, a.Attrs);
            a.Send(ServerProtoID.SERVER_MSG_CHARACTER_INFO_PUSH, push);
            oSERVER_MSG_CARD_INFO_PUSH cards = new oSERVER_MSG_CARD_INFO_PUSH();
            cards.CardInfo.AddRange(a.Cards);
            a.Send(ServerProtoID.SERVER_MSG_CARD_INFO_PUSH, cards);
            oSERVER_MSG_SKIN_INFO_PUSH skins = new oSERVER_MSG_SKIN_INFO_PUSH();
            skins.SkinInfo.AddRange(a.Skins.Select(id => new oSkinInfo() { SkinID = id }));
            a.Send(ServerProtoID.SERVER_MSG_SKIN_INFO_PUSH, skins);
            oSERVER_MSG_MAIL_LIST_PUSH mails = new oSERVER_MSG_MAIL_LIST_PUSH();
            mails.MailList.AddRange(a.Mails);
            a.Send(ServerProtoID.SERVER_MSG_MAIL_LIST_PUSH, mails);
            oSERVER_MSG_TASK_LIST_PUSH tasks = new oSERVER_MSG_TASK_LIST_PUSH();
            tasks.tasklist.AddRange(a.Tasks);
            a.Send(ServerProtoID.SERVER_MSG_TASK_LIST_PUSH, tasks);
        }

        private void OnCreatePlayer(Link link, oCLIENT_MSG_CREATE_PLAYER_REQ req)
        {
            Account a = link.Account;
            if (a == null)
            {
                return;
            }
            string name = req.name == null ? "" : req.name.Trim();
            ErrorCode code = a.HasCharacter ? ErrorCode.ERROR_HAD_CHARACTER
                : name.Length == 0 ? ErrorCode.ERROR_CRETAE_CHARACTER
                : Characters.Any(o => o.Name == name) ? ErrorCode.ERROR_NICKNAME_REPEATED
                : ErrorCode.ERROR_NO_ERROR;
            if (code != ErrorCode.ERROR_NO_ERROR)
            {
                oSERVER_MSG_CHARACTER_INFO_PUSH refused = new oSERVER_MSG_CHARACTER_INFO_PUSH();
                refused.code = (int)code;
                refused.ServerTime = UnixMs;
                a.Send(ServerProtoID.SERVER_MSG_CHARACTER_INFO_PUSH, refused);
                return;
            }
            CreateCharacter(a, name);
            Log("created " + name + " (" + a.Id + ") for " + a.Device);
            SendCharacter(a);
            Progress(a, Goal.OwnMonsters, a.Cards.Count, true);
        }

        /// <summary>
        /// A new character from the init table (first cards, selected card, diamonds), every task at
        /// zero, two mails, and the lowest grade as last season's so the season settlement has one.
        /// </summary>
        private void CreateCharacter(Account a, string name)
        {
            a.Name = name;
            foreach (string counter in Account.Counters.Concat(Account.BattleCounters))
            {
                a.Set(counter, 0L);
            }
            foreach (int cardId in Data.Ints(Data.Init.InitCardID))
            {
                if (Data.Tables.monsterDic.TryGetValue(cardId, out MONSTER monster) && a.Card(cardId) == null)
                {
                    AddCard(a, monster);
                }
            }
            int current = a.Card(Data.Init.BattleCardID) != null ? Data.Init.BattleCardID : a.Cards.Select(c => c.CardID).FirstOrDefault();
            a.Set("attr_name", name);
            a.Set("attr_pos", "0|0");
            a.Set("x", 0f);
            a.Set("y", 0f);
            a.Set("attr_lv", 1L);
            a.Set("attr_team_tag", 0L);
            a.Set("attr_time_zone", (long)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours);
            a.Set("attr_sign_last_time", 0L);
            a.Set("attr_last_login_time", UnixMs);
            a.Set("diamond", (long)Data.Init.Diamond);
            SelectCard(a, current);
            GRADE lowest = Data.Tables.gradeList.FirstOrDefault();
            a.Set("last_dan", lowest != null ? (long)lowest.dan_lv : 0L);
            foreach (TASK task in Data.Tables.taskDic.Values)
            {
                a.Tasks.Add(new oTaskInfo() { taskid = task.taskid, rate = 0, taskflag = eTaskFlag.taskflag_underway });
            }
            SIGNIN coins = Data.Tables.signList.FirstOrDefault(s => s.AwardType == 1);
            a.Mails.Add(NewMail("Welcome", "Welcome to the monster battle, " + name + "! A gift to start with.", coins != null ? coins.AwardParam : 0));
            a.Mails.Add(NewMail("Season settlement", "Last season has ended. Open the season settlement to claim your grade reward.", 0));
        }

        private oMailInfo NewMail(string title, string content, int coins)
        {
            return new oMailInfo()
            {
                MailID = nextMailId++, ReadFlag = false, Title = title, Content = content,
                Addresser = "System", AuthorTime = UnixMs, Accessory = coins,
            };
        }

        /// <summary>Adds the card with its default skin.</summary>
        private static oCardInfo AddCard(Account a, MONSTER monster)
        {
            oCardInfo card = new oCardInfo() { CardID = monster.MonsterID, SkinID = monster.DefaultSkin };
            a.Cards.Add(card);
            if (!a.Skins.Contains(monster.DefaultSkin))
            {
                a.Skins.Add(monster.DefaultSkin);
            }
            return card;
        }

        /// <summary>Makes the card current: attr_curr_cardid, its skin and its speed.</summary>
        private static void SelectCard(Account a, int cardId)
        {
            oCardInfo card = a.Card(cardId);
            a.Set("attr_curr_cardid", (long)cardId);
            a.Set("skinid", card != null ? (long)card.SkinID : 0L);
            a.Set("attr_speed", Data.SpeedOf(cardId));
        }

        /// <summary>Sends the named attributes of the account to its own client.</summary>
        internal void Sync(Account a, params string[] names)
        {
            oSFPID_ATTR_SYNC sync = new oSFPID_ATTR_SYNC();
            sync.obj = Obj.Some(a.Id, a.Attrs, names);
            a.Link?.Send((int)SFPID.SFPID_ATTR_SYNC, sync);
        }

        /// <summary>Grants a reward (type 1 diamonds, 2 a monster, 3 a skin) and pushes what changed.</summary>
        internal void Grant(Account a, int type, int param)
        {
            if (type == 1 && param > 0)
            {
                a.Set("diamond", a.Get("diamond") + param);
                Sync(a, "diamond");
            }
            else if (type == 2 && Data.Tables.monsterDic.TryGetValue(param, out MONSTER monster) && a.Card(param) == null)
            {
                oSERVER_MSG_ADD_CARD_PUSH push = new oSERVER_MSG_ADD_CARD_PUSH();
                push.card_info.Add(AddCard(a, monster));
                a.Send(ServerProtoID.SERVER_MSG_ADD_CARD_PUSH, push);
                Progress(a, Goal.OwnMonsters, a.Cards.Count, true);
            }
            else if (type == 3 && Data.Tables.skinDic.ContainsKey(param) && !a.Skins.Contains(param))
            {
                a.Skins.Add(param);
                oSERVER_MSG_ADD_SKIN_PUSH push = new oSERVER_MSG_ADD_SKIN_PUSH();
                push.skin_info.Add(new oSkinInfo() { SkinID = param });
                a.Send(ServerProtoID.SERVER_MSG_ADD_SKIN_PUSH, push);
            }
        }

        /// <summary>
        /// Moves the account's tasks of this condition (by amount, or to amount when absolute);
        /// a task reaching its param is completed. Changed tasks are pushed.
        /// </summary>
        internal void Progress(Account a, Goal goal, long amount, bool absolute = false)
        {
            oSERVER_MSG_TASK_UPDATE_PUSH push = new oSERVER_MSG_TASK_UPDATE_PUSH();
            foreach (oTaskInfo task in a.Tasks)
            {
                if (!Data.Tables.taskDic.TryGetValue(task.taskid, out TASK row) || row.conditiontype != (int)goal
                    || task.taskflag != eTaskFlag.taskflag_underway)
                {
                    continue;
                }
                int rate = (int)Math.Min(row.param, absolute ? amount : task.rate + amount);
                if (rate == task.rate)
                {
                    continue;
                }
                task.rate = rate;
                if (rate >= row.param)
                {
                    task.taskflag = eTaskFlag.taskflag_completed;
                }
                push.taskinfo.Add(task);
            }
            if (push.taskinfo.Count > 0)
            {
                a.Send(ServerProtoID.SERVER_MSG_TASK_UPDATE_PUSH, push);
            }
        }

        /// <summary>At local midnight: daily tasks start over and online players are told.</summary>
        private void CheckNewDay()
        {
            if (DateTime.Now.Date == day)
            {
                return;
            }
            day = DateTime.Now.Date;
            foreach (Account a in Characters)
            {
                foreach (oTaskInfo task in a.Tasks)
                {
                    if (Data.Tables.taskDic.TryGetValue(task.taskid, out TASK row) && row.tasktype == (int)eTaskType.DAY)
                    {
                        task.rate = 0;
                        task.taskflag = eTaskFlag.taskflag_underway;
                    }
                }
                a.Send(ServerProtoID.SERVER_MSG_NEW_DAY_COMING_PUSH, new oSERVER_MSG_NEW_DAY_COMING_PUSH());
            }
        }

        private void RegisterMenus()
        {
            On<oCLIENT_MSG_BUY_MONSTER_REQ>(ClientProtoID.CLIENT_MSG_BUY_MONSTER_REQ, OnBuyMonster);
            On<oCLIENT_MSG_BUY_SKIN_REQ>(ClientProtoID.CLIENT_MSG_BUY_SKIN_REQ, OnBuySkin);
            On<oCLIENT_MSG_SELECT_MONSTER_REQ>(ClientProtoID.CLIENT_MSG_SELECT_MONSTER_REQ, OnSelectMonster);
            On<oCLIENT_MSG_CHANGE_SKIN_REQ>(ClientProtoID.CLIENT_MSG_CHANGE_SKIN_REQ, OnChangeSkin);
            On<oCLIENT_MSG_SIGN_REQ>(ClientProtoID.CLIENT_MSG_SIGN_REQ, OnSign);
            On<oCLIENT_MSG_TASK_REWARD_REQ>(ClientProtoID.CLIENT_MSG_TASK_REWARD_REQ, OnTaskReward);
            On<oCLIENT_MSG_MAIL_OPEN_REQ>(ClientProtoID.CLIENT_MSG_MAIL_OPEN_REQ, OnOpenMail);
            On<oCLIENT_MSG_LADDER_REWARD_REQ>(ClientProtoID.CLIENT_MSG_LADDER_REWARD_REQ, OnLadderReward);
        }

        /// <summary>Price in diamonds from the monster table; refused when short, owned or not for sale.</summary>
        private void OnBuyMonster(Account a, oCLIENT_MSG_BUY_MONSTER_REQ req)
        {
            Data.Tables.monsterDic.TryGetValue(req.CardID, out MONSTER monster);
            ErrorCode code = monster == null || monster.Price <= 0 ? ErrorCode.ERROR_BUY_MONSTER
                : a.Card(req.CardID) != null ? ErrorCode.ERROR_BUY_MONSTER_EXIST
                : a.Get("diamond") < monster.Price ? ErrorCode.ERROR_BUY_MONSTER_NOTENOUGH_DIAMOND
                : ErrorCode.ERROR_NO_ERROR;
            oSERVER_MSG_BUY_MONSTER_AWS aws = new oSERVER_MSG_BUY_MONSTER_AWS();
            aws.code = (int)code;
            aws.card_info = new oCardInfo() { CardID = req.CardID };
            if (code == ErrorCode.ERROR_NO_ERROR)
            {
                a.Set("diamond", a.Get("diamond") - monster.Price);
                aws.card_info = AddCard(a, monster);
            }
            a.Send(ServerProtoID.SERVER_MSG_BUY_MONSTER_AWS, aws);
            if (code == ErrorCode.ERROR_NO_ERROR)
            {
                Sync(a, "diamond");
                Progress(a, Goal.OwnMonsters, a.Cards.Count, true);
            }
        }

        /// <summary>A skin of an owned monster, price from the skin table.</summary>
        private void OnBuySkin(Account a, oCLIENT_MSG_BUY_SKIN_REQ req)
        {
            Data.Tables.skinDic.TryGetValue(req.SkinID, out SKIN skin);
            ErrorCode code = skin == null || skin.SkinPrice <= 0 || a.Card(skin.CardID) == null ? ErrorCode.ERROR_BUY_SKIN
                : a.Skins.Contains(req.SkinID) ? ErrorCode.ERROR_BUY_SKIN_EXIST
                : a.Get("diamond") < skin.SkinPrice ? ErrorCode.ERROR_BUY_SKIN_NOTENOUGH_DIAMOND
                : ErrorCode.ERROR_NO_ERROR;
            if (code == ErrorCode.ERROR_NO_ERROR)
            {
                a.Set("diamond", a.Get("diamond") - skin.SkinPrice);
                a.Skins.Add(req.SkinID);
            }
            oSERVER_MSG_BUY_SKIN_AWS aws = new oSERVER_MSG_BUY_SKIN_AWS();
            aws.code = (int)code;
            aws.skin_info = new oSkinInfo() { SkinID = req.SkinID };
            a.Send(ServerProtoID.SERVER_MSG_BUY_SKIN_AWS, aws);
            if (code == ErrorCode.ERROR_NO_ERROR)
            {
                Sync(a, "diamond");
            }
        }

        private void OnSelectMonster(Account a, oCLIENT_MSG_SELECT_MONSTER_REQ req)
        {
            bool ok = a.Card(req.MonsterID) != null;
            if (ok)
            {
                SelectCard(a, req.MonsterID);
            }
            oSERVER_MSG_SELECT_MONSTER_AWS aws = new oSERVER_MSG_SELECT_MONSTER_AWS();
            aws.code = (int)(ok ? ErrorCode.ERROR_NO_ERROR : ErrorCode.ERROR_SELECT_MONSTER);
            aws.MonsterID = req.MonsterID;
            a.Send(ServerProtoID.SERVER_MSG_SELECT_MONSTER_AWS, aws);
            if (ok)
            {
                Sync(a, "attr_curr_cardid", "skinid", "attr_speed");
            }
        }

        /// <summary>An owned skin of that owned monster becomes the card's skin.</summary>
        private void OnChangeSkin(Account a, oCLIENT_MSG_CHANGE_SKIN_REQ req)
        {
            oCardInfo card = a.Card(req.MonsterID);
            bool ok = card != null && a.Skins.Contains(req.SkinID)
                && Data.Tables.skinDic.TryGetValue(req.SkinID, out SKIN skin) && skin.CardID == req.MonsterID;
            if (ok)
            {
                card.SkinID = req.SkinID;
            }
            oSERVER_MSG_CHANGE_SKIN_AWS aws = new oSERVER_MSG_CHANGE_SKIN_AWS();
            aws.code = (int)(ok ? ErrorCode.ERROR_NO_ERROR : ErrorCode.ERROR_CHANGE_SKIN);
            aws.CardInfo = new oCardInfo() { CardID = req.MonsterID, SkinID = ok ? req.SkinID : card != null ? card.SkinID : 0 };
            a.Send(ServerProtoID.SERVER_MSG_CHANGE_SKIN_AWS, aws);
            if (ok && a.Get("attr_curr_cardid") == req.MonsterID)
            {
                a.Set("skinid", (long)req.SkinID);
                Sync(a, "skinid");
            }
        }

        /// <summary>Once a day; the reward is the sign-in row for the days signed so far.</summary>
        private void OnSign(Account a, oCLIENT_MSG_SIGN_REQ req)
        {
            SIGNIN row = Data.SignRow((int)a.Get("signcount"));
            ErrorCode code = a.SignedOn == DateTime.Now.Date ? ErrorCode.ERROR_SIGNED
                : row == null ? ErrorCode.ERROR_SIGN
                : ErrorCode.ERROR_NO_ERROR;
            oSERVER_MSG_SIGN_AWS aws = new oSERVER_MSG_SIGN_AWS();
            aws.code = (int)code;
            a.Send(ServerProtoID.SERVER_MSG_SIGN_AWS, aws);
            if (code != ErrorCode.ERROR_NO_ERROR)
            {
                return;
            }
            a.SignedOn = DateTime.Now.Date;
            a.Set("signcount", a.Get("signcount") + 1);
            a.Set("attr_sign_last_time", UnixMs);
            Sync(a, "signcount", "attr_sign_last_time");
            Grant(a, row.AwardType, row.AwardParam);
            Progress(a, Goal.SignIn, 1);
        }

        /// <summary>Only a completed task pays its reward, once.</summary>
        private void OnTaskReward(Account a, oCLIENT_MSG_TASK_REWARD_REQ req)
        {
            oTaskInfo task = a.Tasks.Find(t => t.taskid == req.taskid);
            bool ok = task != null && task.taskflag == eTaskFlag.taskflag_completed;
            oSERVER_MSG_TASK_REWARD_AWS aws = new oSERVER_MSG_TASK_REWARD_AWS();
            aws.code = (int)(ok ? ErrorCode.ERROR_NO_ERROR : ErrorCode.ERROR_TASK_REWARD);
            aws.taskid = req.taskid;
            if (ok)
            {
                task.taskflag = eTaskFlag.taskflag_over;
            }
            a.Send(ServerProtoID.SERVER_MSG_TASK_REWARD_AWS, aws);
            if (ok)
            {
                TASK row = Data.Tables.taskDic[task.taskid];
                Grant(a, row.rewardtype, row.rewardparam);
            }
        }

        /// <summary>Marks the mail read and grants its attachment (diamonds).</summary>
        private void OnOpenMail(Account a, oCLIENT_MSG_MAIL_OPEN_REQ req)
        {
            oMailInfo mail = a.Mails.Find(m => m.MailID == req.MailID);
            ErrorCode code = mail == null ? ErrorCode.ERROR_NO_MAIL
                : mail.ReadFlag ? ErrorCode.ERROR_MAIL_OPENED
                : ErrorCode.ERROR_NO_ERROR;
            oSERVER_MSG_MAIL_OPEN_AWS aws = new oSERVER_MSG_MAIL_OPEN_AWS();
            aws.code = (int)code;
            aws.MailID = req.MailID;
            a.Send(ServerProtoID.SERVER_MSG_MAIL_OPEN_AWS, aws);
            if (code == ErrorCode.ERROR_NO_ERROR)
            {
                mail.ReadFlag = true;
                Grant(a, 1, mail.Accessory);
            }
        }

        /// <summary>Last season's grade reward (dan_reward "type,amount"), once per season.</summary>
        private void OnLadderReward(Account a, oCLIENT_MSG_LADDER_REWARD_REQ req)
        {
            long last = a.Get("last_dan");
            GRADE grade = Data.Tables.gradeList.Find(g => g.dan_lv == last);
            bool ok = last > 0 && grade != null && req.dan_lv == last;
            oSERVER_MSG_LADDER_REWARD_AWS aws = new oSERVER_MSG_LADDER_REWARD_AWS();
            aws.code = (int)(ok ? ErrorCode.ERROR_NO_ERROR : ErrorCode.ERROR_LADDER_REWARD);
            aws.dan_lv = req.dan_lv;
            if (ok)
            {
                a.Set("last_dan", 0L);
            }
            a.Send(ServerProtoID.SERVER_MSG_LADDER_REWARD_AWS, aws);
            if (ok)
            {
                Sync(a, "last_dan");
                List<int> reward = Data.Ints(grade.dan_reward);
                if (reward.Count >= 2)
                {
                    Grant(a, reward[0], reward[1]);
                }
            }
        }
    }
}
