/*
 * Drives the menu windows end to end as a player would. Each window test logs in through a fresh
 * AppInit object against the server run in this process, clicks named parts of windows, waits
 * until the expected window or data state appears, and then checks labels and player data. The
 * constructor resets Host, turns Rethrow on and gives DataPath a new temporary folder, and Dispose
 * resets Host again, so each test starts from a clean host. Tests that check what survives a
 * restart call Host.Reset mid-test and log in again with the same device id. The helpers in the
 * first region fix the click order the windows need, while the rules region calls the grade,
 * star-condition and sorting managers directly, with no login.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using monster;
using tframework;
using UIFrameWork;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The menu windows' jobs as the player clicks them, from the start object against the server
/// stand-in in this process, and the rules they rest on.
/// </summary>
public class MenuTests : IDisposable
{
    static CoreStaticData Data { get { return CoreStaticData.GetInstance(); } }

    /// <summary>
    /// Runs before every test: a reset host with Rethrow on, and a DataPath of its own, so anything
    /// written there by one test is not seen by another.
    /// </summary>
    public MenuTests()
    {
        Host.Reset();
        Host.Rethrow = true;
        Host.DataPath = Directory.CreateTempSubdirectory("menus").FullName;
    }

    public void Dispose()
    {
        // Undoes the constructor in reverse: Rethrow off, then a reset.
        Host.Rethrow = false;
        Host.Reset();
    }

    #region the player's part

    /// <summary>
    /// A window counts as shown only if it exists and its own game object is active; the null check
    /// covers a window that has not been created yet.
    /// </summary>
    static bool Shown<T>(WindowID id) where T : UIBaseWindow
    {
        T window = Window<T>(id);
        return window != null && window.gameObject.activeSelf;
    }

    /// <summary>
    /// Reads the Text component of the named part of a window.
    /// </summary>
    static string Label(Component window, string name)
    {
        return Part(window, name).GetComponent<Text>().text;
    }

    static void Click(Component window, string name)
    {
        Host.Click(Part(window, name));
    }

    static string Text(int id)
    {
        return Data.GetText(id);
    }

    /// <summary>
    /// Makes the start object as the player does, presses Play and, for a new device, names the
    /// character; returns when the main menu shows (closing the season settlement it opens).
    /// </summary>
    static string LogIn(string device, bool closeSeason = true)
    {
        // The device id is set before AppInit is added, so the login that follows uses it.
        Host.DeviceId = device;
        new GameObject("AppInit").AddComponent<AppInit>();
        // The network manager is pointed at the local address and the balancer port before the
        // first step lets the start object run.
        NetWorkManager.instance.m_defaultIp = "127.0.0.1";
        NetWorkManager.instance.m_defaultPort = server.Value.BalancerPort;
        // One step at 30 frames a second lets the start object bring up the login window before
        // Play is clicked.
        Host.Step(1 / 30f);
        Click(Window<UILogin>(WindowID.WindowID_Login), "N_Btn_PlayGame");
        // A known device goes straight to the main menu, while a new one first gets the naming
        // window, so either window ends the wait.
        Until(() => Shown<UICreateName>(WindowID.WindowID_CreateName) || Shown<UIMainMenu>(WindowID.WindowID_MainMenu));
        if (Shown<UICreateName>(WindowID.WindowID_CreateName))
        {
            UICreateName create = Window<UICreateName>(WindowID.WindowID_CreateName);
            // The name typed is the first 12 characters of the device id; for a NewDevice id that
            // is "mn" plus ten hex digits. A device id shorter than 12 characters would make
            // Substring throw.
            UIInput.Type(Part(create, "InputField"), device.Substring(0, 12));
            Click(create, "N_Btn_Login");
            Until(() => Shown<UIMainMenu>(WindowID.WindowID_MainMenu));
        }
        // the lists follow the character push, the task list last
        Until(() => CoreDataManager.instance.taskListInfo != null);
        // Half a second more lets windows the menu opens on arrival, such as the season
        // settlement, appear before they are checked.
        Run(0.5f);
        // Passing closeSeason as false leaves the settlement open for the test that claims its
        // reward.
        if (closeSeason && Shown<UISeasonSettlement>(WindowID.WindowID_SeasonSettlement))
        {
            Click(Window<UISeasonSettlement>(WindowID.WindowID_SeasonSettlement), "btn_close");
            Run(0.5f);
        }
        return CoreDataManager.instance.CurrentPlayer.name;
    }

    static string NewDevice()
    {
        // The "N" format gives 32 hex digits without dashes, so every test gets an account the
        // server has not seen.
        return "mn" + Guid.NewGuid().ToString("N");
    }

    static NetPLAYER Me { get { return CoreDataManager.instance.CurrentPlayer; } }

    static UIMainMenu Menu { get { return Window<UIMainMenu>(WindowID.WindowID_MainMenu); } }

    /// <summary>Opens a window from its main-menu button.</summary>
    static T Open<T>(string button, WindowID id) where T : UIBaseWindow
    {
        // After the button's click and the window showing, half a second more passes before its
        // labels are read.
        Click(Menu, button);
        Until(() => Shown<T>(id));
        Run(0.5f);
        return Window<T>(id);
    }

    /// <summary>The hint window's button that shows the text.</summary>
    static void ClickHint(string text)
    {
        UITips tips = Window<UITips>(WindowID.WindowID_Tips);
        // Takes the first active button whose child Text equals the given text, so the hint's
        // buttons are told apart by their labels. First throws if none matches.
        Button button = tips.GetComponentsInChildren<Button>().First(b => b.gameObject.activeInHierarchy
            && b.GetComponentInChildren<Text>() != null && b.GetComponentInChildren<Text>().text == text);
        Host.Click(button.gameObject);
    }

    /// <summary>Enters the first single-mode room from the match room; returns when the match runs.</summary>
    static void EnterSingleMatch()
    {
        // Clears SingleModTeaching before entering. This is the flag the guidance test shows being
        // cleared once the single-mode guidance is confirmed.
        GameGuidance.GetInstance().SingleModTeaching = false;
        UIMatchRoom room = Open<UIMatchRoom>("N_Btn_MatchRoom", WindowID.WindowID_MatchRoom);
        // The room cards are taken to follow sceneList order, so the index of the first scene with
        // match_type 1 is also its card's child index; the card's first child is what is clicked.
        int card = Data.sceneList.FindIndex(s => s.match_type == 1);
        Host.Click(room.content.GetChild(card).GetChild(0).gameObject);
        Until(() => MainGameManager.GetInstance().IsGameStart && Shown<UIMainGame>(WindowID.WindowID_MainGame));
    }

    #endregion

    #region windows

    [Fact]
    public void PlayerInfoShowsTheAccountAndBackReturnsToTheMenu()
    {
        string name = LogIn(NewDevice());
        UIPlayerInfo info = Open<UIPlayerInfo>("N_Btn_PlayerInfo", WindowID.WindowID_PlayerInfo);
        Assert.Equal(name, Label(info, "txt_myName"));
        Assert.Equal(Me.ID.ToString(), Label(info, "txt_myId"));
        // A new account is in the first grade, so its rank label is that grade's name, and its
        // single play count is "0".
        Assert.Equal(Text(Data.gradeList[0].dan_name), Label(info, "txt_currRank"));
        Assert.Equal("0", Label(info, "txt_singlePlayCount"));
        Click(info, "B_Btn_Back");
        Run(0.5f);
        Assert.False(Shown<UIPlayerInfo>(WindowID.WindowID_PlayerInfo));
        Assert.True(Shown<UIMainMenu>(WindowID.WindowID_MainMenu));
    }

    [Fact]
    public void BuyingAMonsterSpendsItsPriceAndSelectsIt()
    {
        LogIn(NewDevice());
        long diamonds = Me.diamond;
        // Picks the cheapest monster that has a price, is affordable and is not owned yet; First
        // throws if the new account can afford none.
        MONSTER monster = Data.monsterList.Where(m => m.Price > 0 && m.Price <= diamonds && !Owns(m.MonsterID)).OrderBy(m => m.Price).First();
        UIMonsters window = Open<UIMonsters>("N_Btn_Monsters", WindowID.WindowID_Monsters);
        MonsterItem row = window.GetComponentsInChildren<MonsterItem>().First(r => r.monsterId == monster.MonsterID);
        Assert.Equal(monster.Price.ToString(), row.Btn_Text.text);
        Host.Click(row.btn_Fight.gameObject);
        Run(0.3f);
        // The purchase goes on only through the hint window's button labelled with text 1504.
        ClickHint(Text(1504));
        // Both the new selection and the lowered balance must arrive; for example, 500 diamonds
        // and a price of 200 leave 300.
        Until(() => CoreDataManager.instance.CurrMonsterId == monster.MonsterID && Me.diamond == diamonds - monster.Price);
        Run(0.3f);
        Assert.True(Owns(monster.MonsterID));
        // Once bought, the row's button changes from the price to text 1804.
        Assert.Equal(Text(1804), row.Btn_Text.text);
        Click(window, "B_Btn_Back");
        Run(0.5f);
        // The menu's diamond label shows the lowered balance after Back.
        Assert.Equal((diamonds - monster.Price).ToString(), Label(Menu, "Text_Diamond"));
    }

    [Fact]
    public void APurchaseIsRefusedForLackOfDiamonds()
    {
        LogIn(NewDevice());
        long diamonds = Me.diamond;
        // The first monster priced above the whole balance, so the purchase can only be refused.
        MONSTER monster = Data.monsterList.First(m => m.Price > diamonds);
        UIMonsters window = Open<UIMonsters>("N_Btn_Monsters", WindowID.WindowID_Monsters);
        Host.Click(window.GetComponentsInChildren<MonsterItem>().First(r => r.monsterId == monster.MonsterID).btn_Fight.gameObject);
        Run(0.5f);
        // The refusal shows the tips window with text 1815, and even a second later neither
        // ownership nor the balance has changed.
        Assert.True(Shown<UITips>(WindowID.WindowID_Tips));
        Assert.Equal(Text(1815), Label(Window<UITips>(WindowID.WindowID_Tips), "txt_content"));
        Run(1f);
        Assert.False(Owns(monster.MonsterID));
        Assert.Equal(diamonds, Me.diamond);
    }

    [Fact]
    public void BuyingASkinWearsItOnTheMenuMonster()
    {
        LogIn(NewDevice());
        long diamonds = Me.diamond;
        int monsterId = CoreDataManager.instance.CurrMonsterId;
        // Takes the current monster's skins in SkinID order and picks the first one that is paid,
        // affordable and not its default skin.
        SKIN skin = Data.monsterDic[monsterId].SkinID.Select(id => Data.skinDic[id])
            .First(s => s.SkinPrice > 0 && s.SkinPrice <= diamonds && s.SkinID != Data.monsterDic[monsterId].DefaultSkin);
        UIMonsters window = Open<UIMonsters>("N_Btn_Monsters", WindowID.WindowID_Monsters);
        // The monster's info button opens its skin list, and clicking a skin row makes the buy
        // button show that skin's price.
        Host.Click(window.GetComponentsInChildren<MonsterItem>().First(r => r.monsterId == monsterId).btn_MonsInfo.gameObject);
        Run(0.5f);
        Host.Click(window.GetComponentsInChildren<SkinItem>().First(s => s.SkinId == skin.SkinID).btn.gameObject);
        Assert.Equal(skin.SkinPrice.ToString(), Label(window, "Text_Skin_BuyBtn"));
        Click(window, "N_Btn_True");
        Run(0.3f);
        ClickHint(Text(1504));
        // Buying is confirmed through the same hint button, and the worn skin changes once the
        // server's answer arrives.
        Until(() => CoreDataManager.instance.CurrMonsterSkin == skin.SkinID);
        Run(0.3f);
        Assert.Equal(diamonds - skin.SkinPrice, Me.diamond);
        // Once bought, the buy button shows text 1821 instead of the price.
        Assert.Equal(Text(1821), Label(window, "Text_Skin_BuyBtn"));
        Click(window, "B_Btn_Back");
        Run(0.5f);
        Assert.True(Shown<UIMainMenu>(WindowID.WindowID_MainMenu));
        // Back on the menu, the menu monster's initial skin name is the resource that the skin's
        // SkinResouce id points to in resourceDic.
        Assert.Equal(Data.resourceDic[skin.SkinResouce].resource, Menu.sg_monster.initialSkinName);
    }

    [Fact]
    public void SigningInGivesTheDaysRewardOnceADay()
    {
        string device = NewDevice();
        LogIn(device);
        long diamonds = Me.diamond;
        SIGNIN first = Data.signList[0];
        UISignIn window = Open<UISignIn>("N_Btn_SignIn", WindowID.WindowID_SignIn);
        // The sign-day label is the signed count followed by text 2412: "0" before the first
        // sign-in and "1" after it.
        Assert.Equal("0" + Text(2412), Label(window, "Text_SignDay"));
        Click(window, "N_Btn_SignIn");
        Until(() => Shown<UIRewardPopup>(WindowID.WindowID_RewardPopup));
        Run(0.5f);
        Assert.True(CoreDataManager.instance.IsSigned);
        Assert.False(Shown<UISignIn>(WindowID.WindowID_SignIn));
        // Only an award of type 1 is checked, as diamonds with text 1401 and "X" and the amount in
        // the popup; other award types are not checked.
        if (first.AwardType == 1)
        {
            Assert.Equal(Text(1401) + "X" + first.AwardParam, Label(Window<UIRewardPopup>(WindowID.WindowID_RewardPopup), "txt_com_content"));
            Until(() => Me.diamond == diamonds + first.AwardParam);
        }
        // The menu marks the day as signed.
        Assert.True(Menu.Image_SignMark.gameObject.activeSelf);

        // The next session the same day finds today signed: the button is greyed and sends nothing.
        Host.Reset();
        LogIn(device);
        Assert.True(CoreDataManager.instance.IsSigned);
        window = Open<UISignIn>("N_Btn_SignIn", WindowID.WindowID_SignIn);
        Assert.Equal("1" + Text(2412), Label(window, "Text_SignDay"));
        // The greyed button is recognised by its material being the shared btnGrey.
        Assert.Equal(Data.btnGrey, window.btn_signIn.image.material);
        Click(window, "N_Btn_SignIn");
        Run(1f);
        Assert.False(Shown<UIRewardPopup>(WindowID.WindowID_RewardPopup));
        // The second click opens no reward, and signcount stays 1.
        Assert.Equal(1, Me.signcount);
    }

    [Fact]
    public void ATaskRewardIsClaimedOnlyWhenCompleted()
    {
        LogIn(NewDevice());
        UISignIn sign = Open<UISignIn>("N_Btn_SignIn", WindowID.WindowID_SignIn);
        Click(sign, "N_Btn_SignIn");
        Until(() => Shown<UIRewardPopup>(WindowID.WindowID_RewardPopup));
        // Relies on the sign-in having completed some task, which is waited on apart from the
        // reward popup.
        Until(() => CoreDataManager.instance.taskListInfo.tasklist.Any(t => t.taskflag == eTaskFlag.taskflag_completed));
        Click(Window<UIRewardPopup>(WindowID.WindowID_RewardPopup), "btn_com_sure");
        Run(0.5f);
        oTaskInfo done = CoreDataManager.instance.taskListInfo.tasklist.First(t => t.taskflag == eTaskFlag.taskflag_completed);
        // An underway task of the same type as the completed one, so both rows sit on the same
        // tab.
        oTaskInfo open = CoreDataManager.instance.taskListInfo.tasklist.First(t => t.taskflag == eTaskFlag.taskflag_underway
            && Data.taskDic[t.taskid].tasktype == Data.taskDic[done.taskid].tasktype);
        UITask window = Open<UITask>("N_Btn_Task", WindowID.WindowID_Task);
        // A task of type 2 needs the N_Btn_Achievement tab clicked first; tasks of other types are
        // on the tab the window opens with.
        if (Data.taskDic[done.taskid].tasktype == 2)
        {
            Click(window, "N_Btn_Achievement");
        }
        UITaskItem row = Row(window, open.taskid);
        // An underway row shows text 2505, and clicking it does nothing: no popup appears and the
        // flag stays underway.
        Assert.Equal(Text(2505), row.txt_btnName.text);
        Host.Click(row.btn_receive.gameObject);
        Run(1f);
        Assert.False(Shown<UIRewardPopup>(WindowID.WindowID_RewardPopup));
        Assert.Equal(eTaskFlag.taskflag_underway, open.taskflag);

        // The window is opened again from the menu, and the tab is chosen again, before the
        // completed row is read.
        window = Open<UITask>("N_Btn_Task", WindowID.WindowID_Task);
        if (Data.taskDic[done.taskid].tasktype == 2)
        {
            Click(window, "N_Btn_Achievement");
        }
        row = Row(window, done.taskid);
        // A completed row shows text 2504. Claiming it brings the reward popup, turns the held
        // oTaskInfo object itself to over, and relabels the row with text 2506.
        Assert.Equal(Text(2504), row.txt_btnName.text);
        Host.Click(row.btn_receive.gameObject);
        Until(() => Shown<UIRewardPopup>(WindowID.WindowID_RewardPopup));
        Assert.Equal(eTaskFlag.taskflag_over, done.taskflag);
        Assert.Equal(Text(2506), Row(window, done.taskid).txt_btnName.text);
    }

    /// <summary>
    /// Finds a task row by its displayed name, the current language's text for the task's name id;
    /// if two tasks share a name, this gives the first.
    /// </summary>
    static UITaskItem Row(UITask window, int taskId)
    {
        string name = Text(Data.taskDic[taskId].taskname);
        return window.GetComponentsInChildren<UITaskItem>().First(r => r.txt_name.text == name);
    }

    [Fact]
    public void OpeningAMailShowsItAndAddsItsReward()
    {
        LogIn(NewDevice());
        long diamonds = Me.diamond;
        // The first unread mail that carries a reward; a new account is expected to have one.
        oMailInfo mail = CoreDataManager.instance.mailInfo.MailList.First(m => !m.ReadFlag && m.Accessory > 0);
        int unread = CoreDataManager.instance.GetUnreadMailCount();
        UIMail window = Open<UIMail>("N_Btn_Mail", WindowID.WindowID_Mail);
        MailItem row = window.GetComponentsInChildren<MailItem>().First(r => r.mailId == mail.MailID);
        Assert.Equal(Text(2703), row.txt_mailItemDays.text);
        Host.Click(row.btn_mail.gameObject);
        // Opening the mail alone pays its Accessory amount and marks it read, with no separate
        // claim click.
        Until(() => Me.diamond == diamonds + mail.Accessory);
        Assert.True(mail.ReadFlag);
        Assert.True(Part(window, "tran_mailDetail").activeSelf);
        Assert.Equal(mail.Title, Label(window, "txt_mailTitle"));
        Assert.Equal(mail.Content, Label(window, "txt_mailDescribe"));
        // The date is compared with today's date in the current culture's short format.
        Assert.Equal(DateTime.Now.ToShortDateString(), Label(window, "txt_mailDay"));
        Assert.Equal(mail.Accessory.ToString(), Label(window, "txt_mailRewardCount"));
        Click(window, "B_Btn_Close");
        Run(0.5f);
        // SetMailsCount is called directly to recompute the unread label, which must show one
        // fewer than before.
        Menu.SetMailsCount();
        Assert.Equal((unread - 1).ToString(), Menu.txt_mailReadCount.text);
    }

    [Fact]
    public void TheGradeWindowListsEveryGradeAndMarksTheCurrentOne()
    {
        LogIn(NewDevice());
        UIGrade window = Open<UIGrade>("N_Btn_Grade", WindowID.WindowID_Grade);
        GradeItem[] rows = window.GetComponentsInChildren<GradeItem>();
        // Rows follow gradeList order, and only row 0 has its current-grade marker active, as a
        // new account is in the first grade.
        Assert.Equal(Data.gradeList.Select(g => Text(g.dan_name)), rows.Select(r => r.txt_gradeName.text));
        Assert.Equal(new[] { 0 }, Enumerable.Range(0, rows.Length).Where(i => rows[i].rect_currGradeParent.gameObject.activeSelf));
    }

    [Fact]
    public void SettingsKeepTheMusicSoundAndLanguageAfterARestart()
    {
        string device = NewDevice();
        LogIn(device);
        UISetting window = Open<UISetting>("N_Btn_Setting", WindowID.WindowID_Setting);
        // Text 2106 and text 2107 are the two states of the voice and sound labels, and one click
        // on each button flips it.
        Assert.Equal(Text(2106), Label(window, "Text_Voice"));
        string chinese = Label(window, "txt_Language");
        Click(window, "N_Btn_Voice");
        Click(window, "N_Btn_Sound");
        Assert.Equal(Text(2107), Label(window, "Text_Voice"));
        Assert.Equal(Text(2107), Label(window, "Text_Sound"));
        // One click on the language button switches the setting to EN and relabels the window at
        // once.
        Click(window, "N_Btn_Language");
        Assert.Equal(LanguageType.EN, PersonalSettingData.GetInstance().language);
        Assert.NotEqual(chinese, Label(window, "txt_Language"));

        // A host reset followed by a login with the same device id acts as a restart, and the
        // settings must survive it.
        Host.Reset();
        LogIn(device);
        window = Open<UISetting>("N_Btn_Setting", WindowID.WindowID_Setting);
        Assert.Equal(Text(2107), Label(window, "Text_Voice"));
        Assert.Equal(Text(2107), Label(window, "Text_Sound"));
        // After the restart, the language label is text 2105 as read under EN.
        Assert.Equal(Text(2105), Label(window, "txt_Language"));
        Assert.NotEqual(chinese, Label(window, "txt_Language"));
        Assert.False(SoundManager.instance.OpenBGMusic);
    }

    [Fact]
    public void TheGuidancePagesStepThroughAndDontShowAgainIsKept()
    {
        LogIn(NewDevice());
        // The callback given to the window sets this flag when the guidance is closed.
        bool closed = false;
        ShowWindowData data = new ShowWindowData();
        // The window is shown directly with single-mode guidance data rather than through a match.
        data.contextData = new GuidanceEventData(eGuidanceType.singleMod, () => closed = true);
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Guidance, data);
        UIGuidance window = Window<UIGuidance>(WindowID.WindowID_Guidance);
        Run(0.5f);
        Click(window, "btn_sinlge_next");
        Run(0.5f);
        Click(window, "btn_single_right_1");
        Run(0.5f);
        // After two page turns, the info strip sits two pages to the left, a page being the screen
        // width plus 600. For a screen 1280 wide that is -2 * 1880 = -3760, checked to one decimal
        // place.
        Assert.Equal(-2 * (Screen.width + 600), window.tran_single_info.localPosition.x, 1);
        // Ticking ignore shows its mark. Confirming then runs the callback, hides the window,
        // clears SingleModTeaching and logs both guidance events.
        Click(window, "btn_single_ignore");
        Assert.True(window.tran_ignoreMark.gameObject.activeSelf);
        Click(window, "btn_single_sure");
        Run(0.5f);
        Assert.True(closed);
        Assert.False(Shown<UIGuidance>(WindowID.WindowID_Guidance));
        Assert.False(GameGuidance.GetInstance().SingleModTeaching);
        Assert.Contains("Guidance10", Umeng.Analytics.Events);
        Assert.Contains("Guidance11", Umeng.Analytics.Events);
        // Shown again, it opens on the first page.
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Guidance, data);
        Run(0.5f);
        // The strip is back at x = 0.
        Assert.Equal(0, window.tran_single_info.localPosition.x, 1);
    }

    [Fact]
    public void TheRankListsPlayersHighestFirstWithTheOwnRank()
    {
        // A brace in the name is a plain character, asked for again as the settlement's Back does below.
        string name = LogIn("{" + NewDevice());
        // Both rank lists are fetched after login, and the test waits for both.
        Until(() => HttpDataManager.Instance.seasonRankInfo.Count > 0 && HttpDataManager.Instance.historyRankInfo.Count > 0);
        UIRank window = Open<UIRank>("N_Btn_Rank", WindowID.WindowID_Rank);
        List<RankItem> season = HttpDataManager.Instance.seasonRankInfo[0].value.zrevrange;
        UIRankItem[] rows = window.GetComponentsInChildren<UIRankItem>();
        Assert.Equal(season.Select(r => r.name), rows.Select(r => r.txt_name.text));
        // The player's place is its index in the season list plus one. The medal shows only for
        // places 1 to 3, in line with GetMedalByRank giving null from place 4.
        int mine = season.FindIndex(r => r.name == name);
        Assert.Equal((mine + 1).ToString(), Label(window, "txt_myRank"));
        Assert.Equal(mine < 3, window.img_medal.gameObject.activeSelf);
        // The score column shows a grade name, which for a new account is the first grade's.
        Assert.Equal(Text(Data.gradeList[0].dan_name), rows[mine].txt_score.text);
        Click(window, "btn_historyRank");
        Assert.Equal(HttpDataManager.Instance.historyRankInfo[0].value.zrevrange.Count, window.GetComponentsInChildren<UIRankItem>().Length);
        // A new request must still bring back the name that holds the brace.
        HttpDataManager.Instance.GetRankInfo();
        Until(() => HttpDataManager.Instance.seasonRankInfo.Count > 0);
        Assert.Contains(HttpDataManager.Instance.seasonRankInfo[0].value.zrevrange, r => r.name == name);
    }

    [Fact]
    public void APageUnder100RowsEndsTheLadderAndANonZeroCodeLeavesItEmpty()
    {
        LogIn(NewDevice());
        Until(() => HttpDataManager.Instance.seasonRankInfo.Count > 0 && HttpDataManager.Instance.historyRankInfo.Count > 0);
        Run(1f);
        // The history answer came as one page of fewer than 100 rows, so no further page was added
        // and the list holds a single entry.
        Assert.True(HttpDataManager.Instance.historyRankInfo[0].value.zrevrange.Count < 100);
        Assert.Single(HttpDataManager.Instance.historyRankInfo);

        // An account the server does not know is answered with a non-zero code.
        HttpDataManager.Instance.m_seasonUrlHead = "http://{0}/monster/ladder/getseasonladder?account=-1&name=x&page=";
        HttpDataManager.Instance.GetRankInfo();
        Until(() => HttpDataManager.Instance.historyRankInfo.Count > 0);
        Run(1f);
        // The history page still arrives, but the season list stays empty, and the rank window
        // then shows text 2606 and no rows.
        Assert.Single(HttpDataManager.Instance.historyRankInfo);
        Assert.Empty(HttpDataManager.Instance.seasonRankInfo);
        UIRank window = Open<UIRank>("N_Btn_Rank", WindowID.WindowID_Rank);
        Assert.Equal(Text(2606), Label(window, "txt_myRank"));
        Assert.Empty(window.GetComponentsInChildren<UIRankItem>());
    }

    [Fact]
    public void TheSeasonRewardIsClaimedOnce()
    {
        LogIn(NewDevice(), false);
        long diamonds = Me.diamond;
        // The reward comes from the grade of last_dan. Its dan_reward reads "type,count", and type
        // 1 is paid in diamonds.
        GRADE last = RankDataManager.GetInstance().GetGradeDataById((int)Me.last_dan);
        string[] reward = last.dan_reward.Split(',');
        UISeasonSettlement window = Window<UISeasonSettlement>(WindowID.WindowID_SeasonSettlement);
        Assert.True(window.gameObject.activeSelf);
        Assert.Equal(reward[1], Label(window, "txt_rewardCount"));
        Click(window, "btn_receive");
        // Claiming brings the reward popup and sets last_dan to 0.
        Until(() => Shown<UIRewardPopup>(WindowID.WindowID_RewardPopup) && Me.last_dan == 0);
        if (reward[0] == "1")
        {
            Until(() => Me.diamond == diamonds + int.Parse(reward[1]));
        }
        Assert.False(window.gameObject.activeSelf);
        Assert.Equal(Text(2506), Label(window, "txt_btnName"));

        // The menu no longer opens it, and a second claim sends nothing.
        Click(Window<UIRewardPopup>(WindowID.WindowID_RewardPopup), "btn_com_sure");
        Run(0.5f);
        // InitData is run again so the menu decides again whether to open the settlement.
        Menu.InitData();
        Run(0.5f);
        Assert.False(Shown<UISeasonSettlement>(WindowID.WindowID_SeasonSettlement));
        // SendRewardEvent is called directly to send a second claim, and no popup may follow.
        window.SendRewardEvent();
        Run(1f);
        Assert.False(Shown<UIRewardPopup>(WindowID.WindowID_RewardPopup));
    }

    [Fact]
    public void AMatchEndsInTheSettlementWindowsAndBackShowsTheNewTotals()
    {
        LogIn(NewDevice());
        EnterSingleMatch();
        server.Value.EndMatches();
        Until(() => Shown<UISettlement>(WindowID.WindowID_Settlement));
        Run(0.5f);
        // The player's entry in the single-battle reward list gives the rank and the honor that
        // the windows show.
        oBATTLE_GIVE_REWARDS mine = MessageEventRegister.GetInstance().SingleBattleRewardList.First(r => r.Account == Me.ID);
        UISettlement settlement = Window<UISettlement>(WindowID.WindowID_Settlement);
        Assert.Equal(mine.Rank.ToString(), Label(settlement, "txt_rank"));
        Assert.Equal(Me.cur_point.ToString(), Label(settlement, "txt_currPoint"));
        SingleSettlementItem[] rows = settlement.GetComponentsInChildren<SingleSettlementItem>();
        Assert.Equal(CoreDataManager.instance.GetAllPlayers().Count, rows.Length);
        // There is one row per player in the match, and the first row is ranked "1".
        Assert.Equal("1", rows[0].rank.text);
        UIGradeSettlement grade = Window<UIGradeSettlement>(WindowID.WindowID_GradeSettlement);
        Assert.True(grade.gameObject.activeSelf);
        // The describe text follows the sign of the honor: text 3008 above zero, 3009 at zero and
        // 3010 below.
        Assert.Equal(Text(mine.Honor > 0 ? 3008 : mine.Honor == 0 ? 3009 : 3010), Label(grade, "txt_describe"));
        // Once the stars have moved: the grade's slots, lit up to the stars held in it.
        Run(2f);
        // The active slots equal the all_star of the grade that seasonhonormax falls in, and the
        // lit stars equal the stars held within that grade.
        Assert.Equal(RankDataManager.GetInstance().GetGradeDataBySatiation((int)Me.seasonhonormax).all_star, grade.starParentList.Count(s => s.gameObject.activeSelf));
        Assert.Equal(RankDataManager.GetInstance().GetStarsInRank((int)Me.seasonhonormax), grade.starList.Count(s => s.gameObject.activeSelf));

        Click(settlement, "B_Btn_Back");
        Until(() => Shown<UIMainMenu>(WindowID.WindowID_MainMenu) && !MainGameManager.GetInstance().IsGameStart);
        Run(0.5f);
        // After Back, the menu shows the synced season honor and diamonds.
        Assert.Equal(Me.seasonhonormax.ToString(), Label(Menu, "Text_gloryValue"));
        Assert.Equal(Me.diamond.ToString(), Label(Menu, "Text_Diamond"));

        // Other results: a star up into a tier of more stars lays out that tier's slots, and a
        // king's lost star counts his counter down.
        GRADE up = Data.gradeList.First(g => g.all_star > Data.gradeList[0].all_star);
        grade = ShowGrade(mine, up.need_star, 1);
        Run(5f);
        Assert.Equal(up.all_star, grade.starParentList.Count(s => s.gameObject.activeSelf));
        GRADE king = Data.gradeList.Last();
        // A king at need_star + 4 after an honor of -1: the counter shows 4, the stars held above
        // need_star.
        grade = ShowGrade(mine, king.need_star + 4, -1);
        Run(2f);
        Assert.Equal("4", grade.txt_kingStarNum.text);
    }

    /// <summary>The grade settlement as a match that ended at those season stars after that honor shows it.</summary>
    static UIGradeSettlement ShowGrade(oBATTLE_GIVE_REWARDS mine, long stars, int honor)
    {
        // Sets the star total through the same attribute path a sync uses, then overwrites the
        // honor on the held reward entry before the window is shown.
        SetAttr(Me, "seasonhonormax", stars);
        mine.Honor = honor;
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_GradeSettlement);
        return Window<UIGradeSettlement>(WindowID.WindowID_GradeSettlement);
    }

    /// <summary>An attribute as the server's sync sets it.</summary>
    static void SetAttr(NetPLAYER player, string name, long value)
    {
        // The value is sent as an int64 attribute, the type NetPLAYER reads it as.
        player.SetAttr(new oAttribute { name = name, value = new oAttrvalue { type = (int)oAttrtype.attr_int64, value_int64 = value } });
    }

    [Fact]
    public void ATeamMatchPlacesPlayersWithinTheirTeamAndReportsTheTeamsPlace()
    {
        LogIn(NewDevice());
        // Team mode is unlocked through the personal setting before the room is opened.
        PersonalSettingData.GetInstance().IsTeamUnlock = true;
        UIMatchRoom room = Open<UIMatchRoom>("N_Btn_MatchRoom", WindowID.WindowID_MatchRoom);
        // Picks a team scene with two camps by its index in sceneList, as EnterSingleMatch does.
        Host.Click(room.content.GetChild(Data.sceneList.FindIndex(s => s.match_type == 2 && s.camp_count == 2)).GetChild(0).gameObject);
        Until(() => MainGameManager.GetInstance().IsGameStart && Shown<UIMainGame>(WindowID.WindowID_MainGame));
        // A teammate outscores everyone: the leading team's bar is full and the other is sized against it.
        NetPLAYER mate = CoreDataManager.instance.GetAllTeamPlayer((eTeamTag)Me.team_tag).First(p => p.ID != Me.ID);
        SetAttr(mate, "cur_point", 500);
        Run(1f);
        List<MainGameTeamItem> bars = Window<UIMainGame>(WindowID.WindowID_MainGame).teamItemList;
        Assert.Equal(1f, bars[0].img_teamColor.fillAmount);
        Assert.Equal(float.Parse(bars[1].txt_Score.text) / float.Parse(bars[0].txt_Score.text), bars[1].img_teamColor.fillAmount, 3);

        server.Value.EndMatches();
        Until(() => Shown<UISettlement>(WindowID.WindowID_Settlement));
        // Only rows whose info part is active are entries, taken in display order.
        TeamSettlementItem[] rows = Window<UISettlement>(WindowID.WindowID_Settlement).GetComponentsInChildren<TeamSettlementItem>()
            .Where(r => r.infoParent.gameObject.activeSelf).ToArray();
        Assert.Equal("1", rows[0].rank.text);
        // The teammate leads within the team, so this player is placed 2.
        Assert.Equal("2", rows.Single(r => r.nickNmae.text == Me.name).rank.text);
        // The first team game logs exactly one first-rank event, carrying the team's place of 1,
        // and one first two-team game event.
        Assert.Equal(new[] { "FirstGameRank:rank=1,gameType=match_type_team" }, Umeng.Analytics.Events.Where(e => e.StartsWith("FirstGameRank:")));
        Assert.Single(Umeng.Analytics.Events, e => e.StartsWith("FirstFormTwoTeamGame:"));
    }

    [Fact]
    public void AutoModeNamesANewDeviceAndPlaysMatchAfterMatchWithNoInput()
    {
        Host.DeviceId = NewDevice();
        // isAutoEnterGame is set right after AddComponent, before any step, so no clicks are
        // needed; the default IP is left as the manager holds it.
        new GameObject("AppInit").AddComponent<AppInit>().isAutoEnterGame = true;
        NetWorkManager.instance.m_defaultPort = server.Value.BalancerPort;
        Until(() => MainGameManager.GetInstance().IsGameStart && Shown<UIMainGame>(WindowID.WindowID_MainGame));
        // The generated name must come from the static nameList.
        Assert.True(Data.nameList.Exists(n => n.NickName == Me.name));
        server.Value.EndMatches();
        Until(() => Shown<UISettlement>(WindowID.WindowID_Settlement));
        // After the settlement, a new match starts on its own and the settlement window is gone.
        Until(() => MainGameManager.GetInstance().IsGameStart && !Shown<UISettlement>(WindowID.WindowID_Settlement));
    }

    [Fact]
    public void OnlyTheFirstThreeSingleStartsAndEndsAreCounted()
    {
        LogIn(NewDevice());
        // Both counters start at 2, so this match is the third start and the third end, and each
        // logs its third-game event once.
        PlayerUmengData.GetInstance().StartSingleGameCount = 2;
        PlayerUmengData.GetInstance().EndSingleGameCount = 2;
        EnterSingleMatch();
        Assert.Equal(3, PlayerUmengData.GetInstance().StartSingleGameCount);
        Assert.Single(Umeng.Analytics.Events, e => e.StartsWith("ThirdGameStart:"));
        server.Value.EndMatches();
        Until(() => Shown<UISettlement>(WindowID.WindowID_Settlement));
        Assert.Equal(3, PlayerUmengData.GetInstance().EndSingleGameCount);
        Assert.Single(Umeng.Analytics.Events, e => e.StartsWith("ThirdGameEnd:"));

        Click(Window<UISettlement>(WindowID.WindowID_Settlement), "S_Btn_Replay");
        Until(() => MainGameManager.GetInstance().IsGameStart && Shown<UIMainGame>(WindowID.WindowID_MainGame));
        // A replay leaves the start count at 3 and logs no second third-game event.
        Assert.Equal(3, PlayerUmengData.GetInstance().StartSingleGameCount);
        Assert.Single(Umeng.Analytics.Events, e => e.StartsWith("ThirdGameStart:"));
    }

    [Fact]
    public void ATalkIsRecordedSentAndPlayedWithTheSpeakersNotice()
    {
        string name = LogIn(NewDevice());
        EnterSingleMatch();
        UIMainGame main = Window<UIMainGame>(WindowID.WindowID_MainGame);
        GameObject talk = main.img_speakBtn.gameObject;
        Assert.True(Host.Down(talk));
        // whole-second frames: the recording's second has changed when the coroutine next runs
        Host.Step(1f);
        Host.Step(1f);
        // The player's own recording tip shows while the button is held.
        Assert.True(main.tran_speakTips_self.gameObject.activeSelf);
        Host.Up(talk);
        // It hides on release and stays hidden after that.
        Assert.False(main.tran_speakTips_self.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(main.tran_speakTips_self.gameObject.activeSelf);
        Until(() => main.tran_speakTips.gameObject.activeSelf);
        // The playback notice shows the speaker's name inside colour markup, followed by text
        // 1623.
        Assert.Equal("<color=#12D22EFF>" + name + "</color>" + Text(1623), main.txt_voiceTips.text);
        Assert.True(SpeakManager.GetInstance().isInVoicePlaying);
        // Six seconds later, both the notice and the playing flag are cleared.
        Run(6f);
        Assert.False(main.tran_speakTips.gameObject.activeSelf);
        Assert.False(SpeakManager.GetInstance().isInVoicePlaying);
    }

    static bool Owns(int monsterId)
    {
        // Owning a monster means having a card with its id in MonsterInfo.
        return CoreDataManager.instance.MonsterInfo.CardInfo.Any(c => c.CardID == monsterId);
    }

    #endregion

    #region rules

    [Fact]
    public void GradesAndStarsFollowTheTierEdgesUpToTheKing()
    {
        // Every tier edge is checked. A grade's need_star gives that grade with 0 stars in it, and
        // one star below gives the previous grade at its all_star - 1.
        RankDataManager ranks = RankDataManager.GetInstance();
        List<GRADE> grades = Data.gradeList;
        for (int i = 0; i < grades.Count; i++)
        {
            GRADE g = grades[i];
            Assert.Same(g, ranks.GetGradeDataBySatiation(g.need_star));
            Assert.Equal(0, ranks.GetStarsInRank(g.need_star));
            Assert.Same(g, ranks.GetGradeDataById(g.dan_lv));
            if (i > 0)
            {
                Assert.Same(grades[i - 1], ranks.GetGradeDataBySatiation(g.need_star - 1));
                Assert.Equal(grades[i - 1].all_star - 1, ranks.GetStarsInRank(g.need_star - 1));
            }
        }
        // The last grade is the king, with an all_star of 0 and no upper edge; stars above
        // need_star count without limit, so need_star + 1000 gives 1000.
        GRADE king = grades[grades.Count - 1];
        Assert.Equal(0, king.all_star);
        Assert.Same(king, ranks.GetGradeDataBySatiation(king.need_star + 1000));
        Assert.Equal(1000, ranks.GetStarsInRank(king.need_star + 1000));
        // A negative total falls back to the first grade with 0 stars.
        Assert.Same(grades[0], ranks.GetGradeDataBySatiation(-5));
        Assert.Equal(0, ranks.GetStarsInRank(-5));
    }

    [Fact]
    public void StarConditionsColourTheirLabelsAtTheirEdges()
    {
        // A grade with all three melee conditions set, so every edge can be tried.
        GRADE g = Data.gradeList.First(x => x.melee_one_star_condition > 0 && x.melee_two_star_condition > 0 && x.melee_subtract_star_conditon > 0);
        Text label = new GameObject("label").AddComponent<Text>();
        GradeConditionManager conditions = GradeConditionManager.GetInstance();
        Color white = new Color(1f, 1f, 1f, 1f);

        // The one-star condition is met at or below its value, with AddColor at the value and
        // white one above it.
        conditions.CompleteCondition(eGradeCondition.melee_one_star_condition, g.melee_one_star_condition, label, g);
        Assert.Equal(GradeConditionManager.AddColor, label.color);
        conditions.CompleteCondition(eGradeCondition.melee_one_star_condition, g.melee_one_star_condition + 1, label, g);
        Assert.Equal(white, label.color);

        // The two-star and subtract conditions need at least their value, giving AddColor or
        // SubtractColor, and white one below.
        conditions.CompleteCondition(eGradeCondition.melee_two_star_condition, g.melee_two_star_condition - 1, label, g);
        Assert.Equal(white, label.color);
        conditions.CompleteCondition(eGradeCondition.melee_two_star_condition, g.melee_two_star_condition, label, g);
        Assert.Equal(GradeConditionManager.AddColor, label.color);

        conditions.CompleteCondition(eGradeCondition.melee_subtract_star_condition, g.melee_subtract_star_conditon - 1, label, g);
        Assert.Equal(white, label.color);
        conditions.CompleteCondition(eGradeCondition.melee_subtract_star_condition, g.melee_subtract_star_conditon, label, g);
        Assert.Equal(GradeConditionManager.SubtractColor, label.color);

        // A grade without a subtract condition never takes a star.
        GRADE none = Data.gradeList.FirstOrDefault(x => x.team_subtract_star_conditon == 0);
        if (none != null)
        {
            Assert.False(conditions.IsComplete(eGradeCondition.team_subtract_star_condition, 1000, none));
        }
    }

    [Fact]
    public void PlayersAndTeamsAreOrderedByTheWinCondition()
    {
        // Players given as id (points, kills): 1 (10, 3), 2 (30, 1), 3 (20, 3) and 4 (30, 0).
        List<NetPLAYER> players = new List<NetPLAYER> { Player(1, 10, 3), Player(2, 30, 1), Player(3, 20, 3), Player(4, 30, 0) };
        UIArithmeticManager sort = UIArithmeticManager.GetInstance();
        // By points: 2 and 4 at 30 with 2 first, then 3, then 1. By kills: 1 and 3 at 3 with 1
        // first, then 2, then 4. The team settlement order matches the points order.
        Assert.Equal(new long[] { 2, 4, 3, 1 }, sort.SortByWinCondition(eWinCondition.SinglePoint, players).Select(p => p.ID));
        Assert.Equal(new long[] { 1, 3, 2, 4 }, sort.SortByWinCondition(eWinCondition.SingleKillCount, players).Select(p => p.ID));
        Assert.Equal(new long[] { 2, 4, 3, 1 }, sort.TeamSettlementSort(players).Select(p => p.ID));
        // The input list is left in its original order.
        Assert.Equal(new long[] { 1, 2, 3, 4 }, players.Select(p => p.ID));

        List<MainGameTeamInfo> teams = new List<MainGameTeamInfo>
        {
            new MainGameTeamInfo { teamTag = eTeamTag.team_tag_0, Point = 5, killenemy = 9 },
            new MainGameTeamInfo { teamTag = eTeamTag.team_tag_1, Point = 8, killenemy = 2 },
        };
        // Team points and team kills pick different leaders: team 1 by 8 points to 5, and team 0
        // by 9 kills to 2.
        Assert.Equal(eTeamTag.team_tag_1, sort.SortByWinCondition(eWinCondition.TeamPoint, teams)[0].teamTag);
        Assert.Equal(eTeamTag.team_tag_0, sort.SortByWinCondition(eWinCondition.TeamKillCount, teams)[0].teamTag);

        // A medal exists for place 3, but none for place 4.
        Assert.NotNull(sort.GetMedalByRank(3));
        Assert.Null(sort.GetMedalByRank(4));
    }

    static NetPLAYER Player(long id, long points, long kills)
    {
        // Builds a player from a raw object that carries only the int64 cur_point and kill_enemy
        // attributes, with an empty attr_str_map.
        oObject obj = new oObject();
        obj.id = id;
        obj.attr_str_map = new oc2list();
        foreach (KeyValuePair<string, long> attr in new Dictionary<string, long> { { "cur_point", points }, { "kill_enemy", kills } })
        {
            obj.attrs.Add(new oAttribute { name = attr.Key, value = new oAttrvalue { type = (int)oAttrtype.attr_int64, value_int64 = attr.Value } });
        }
        return new NetPLAYER(obj);
    }

    #endregion
}
