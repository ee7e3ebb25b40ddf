using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UIFrameWork;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The start as the player drives it (login, create name, main menu, the retry hint, the
/// reconnection) against the server stand-in in this process, the name rules of UICreateName and
/// the window manager's rules.
/// </summary>
public class StartTests : IDisposable
{
    public StartTests()
    {
        Host.Reset();
        Host.DataPath = Directory.CreateTempSubdirectory("start").FullName;
    }

    public void Dispose()
    {
        if (NetWorkManager.instance != null)
        {
            NetWorkManager.instance.DisConnected();
        }
        Host.Reset();
    }

    /// <summary>
    /// Frames of the real time that passed until the condition holds (the server answers on its
    /// own threads, so game time keeps pace with it, as in the player).
    /// </summary>
    static void Until(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        while (!done())
        {
            double now = clock.Elapsed.TotalSeconds;
            Assert.True(now < 20, "timed out");
            Host.Step((float)(now - last));
            last = now;
            Thread.Yield();
        }
    }

    /// <summary>Frames of 0.05 s for that much game time.</summary>
    static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.05f)
        {
            Host.Step(0.05f);
        }
    }

    /// <summary>The start object as the player makes it, with the balancer at port; Login shows after one frame.</summary>
    static void Start(string device, int port)
    {
        Host.DeviceId = device;
        new GameObject("AppInit").AddComponent<AppInit>();
        NetWorkManager.instance.m_defaultPort = port;
        Host.Step(0.05f);
    }

    static bool Shown(WindowID id)
    {
        UIBaseWindow window = Window<UIBaseWindow>(id);
        return window != null && window.gameObject.activeSelf;
    }

    static GameObject Part(WindowID id, string name)
    {
        return GameUtility.FindDeepChild(Window<UIBaseWindow>(id).gameObject, name).gameObject;
    }

    static string Label(WindowID id, string name)
    {
        return Part(id, name).GetComponent<Text>().text;
    }

    static void Click(WindowID id, string name)
    {
        Host.Click(Part(id, name));
    }

    static string Text(int id)
    {
        return CoreStaticData.GetInstance().GetText(id);
    }

    static void PlayAndReachMenuOrName(string device)
    {
        Start(device, server.Value.BalancerPort);
        Click(WindowID.WindowID_Login, "N_Btn_PlayGame");
        Assert.True(Shown(WindowID.WindowID_Loading));
        Until(() => Shown(WindowID.WindowID_CreateName) || Shown(WindowID.WindowID_MainMenu));
    }

    [Fact]
    public void NewDeviceNamesItsCharacterAndReachesTheMainMenu()
    {
        string device = "start-" + Guid.NewGuid().ToString("N");
        PlayAndReachMenuOrName(device);
        Assert.True(Shown(WindowID.WindowID_CreateName));
        Assert.False(Shown(WindowID.WindowID_Login));
        Assert.False(Shown(WindowID.WindowID_Loading));

        InputField input = Part(WindowID.WindowID_CreateName, "InputField").GetComponent<InputField>();
        Click(WindowID.WindowID_CreateName, "N_Btn_Random");
        Assert.Contains(CoreStaticData.GetInstance().nameList, n => n.NickName == input.text);

        string name = "N" + device.Substring(6, 8);
        Assert.True(UIInput.Type(input.gameObject, name));
        Click(WindowID.WindowID_CreateName, "N_Btn_Login");
        Until(() => Shown(WindowID.WindowID_MainMenu));
        Run(0.5f);
        Assert.False(Shown(WindowID.WindowID_CreateName));
        Assert.False(Shown(WindowID.WindowID_Loading));
        Assert.Equal(name, Label(WindowID.WindowID_MainMenu, "PlayerName/Text_Name"));
        Assert.Equal(Singleton<XMLSerialization>.GetInstance().GetXmlInfoList<INIT>("init")[0].Diamond.ToString(), Label(WindowID.WindowID_MainMenu, "Text_Diamond"));
        long id = CoreDataManager.instance.CurrentPlayer.ID;
        // Hiding Login stopped its ten-second timeout: no retry hint comes after a login.
        Run(11f);
        Assert.False(Shown(WindowID.WindowID_Tips));

        // A second start of the same device goes straight to the main menu as the same player.
        NetWorkManager.instance.DisConnected();
        Host.Reset();
        PlayAndReachMenuOrName(device);
        Assert.True(Shown(WindowID.WindowID_MainMenu));
        Assert.Null(Window<UICreateName>(WindowID.WindowID_CreateName));
        Assert.Equal(id, CoreDataManager.instance.CurrentPlayer.ID);
        Assert.Equal(name, Label(WindowID.WindowID_MainMenu, "PlayerName/Text_Name"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WithoutServerTheRetryHintShowsAfterTenSeconds()
    {
        System.Net.Sockets.TcpListener closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        closed.Start();
        int port = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        Start("start-nobody", port);
        Click(WindowID.WindowID_Login, "N_Btn_PlayGame");
        Run(9.5f);
        Assert.True(Shown(WindowID.WindowID_Loading));
        Assert.False(Shown(WindowID.WindowID_Tips));
        Run(1f);
        Assert.False(Shown(WindowID.WindowID_Loading));
        Assert.True(Shown(WindowID.WindowID_Tips));
        Assert.Equal("网络异常", Label(WindowID.WindowID_Tips, "txt_content"));
        Assert.Equal("重新登陆", Label(WindowID.WindowID_Tips, "B_Btn_center/Text"));

        // The retry button closes the hint and leaves Login ready for another Play.
        Click(WindowID.WindowID_Tips, "B_Btn_center");
        Run(0.5f);
        Assert.False(Shown(WindowID.WindowID_Tips));
        Assert.True(Shown(WindowID.WindowID_Login));
        Assert.True(Part(WindowID.WindowID_Login, "N_Btn_PlayGame").activeSelf);
    }

    [Fact]
    public void DroppedGateLinkReconnectsByRapidLoginAsTheSamePlayer()
    {
        PlayAndReachMenuOrName("start-" + Guid.NewGuid().ToString("N"));
        UIInput.Type(Part(WindowID.WindowID_CreateName, "InputField"), "Back" + Environment.TickCount % 100000);
        Click(WindowID.WindowID_CreateName, "N_Btn_Login");
        Until(() => Shown(WindowID.WindowID_MainMenu));
        long id = CoreDataManager.instance.CurrentPlayer.ID;

        server.Value.DropClients();
        Until(() => Shown(WindowID.WindowID_Reconnection));
        Until(() => !Shown(WindowID.WindowID_Reconnection));
        Assert.True(Shown(WindowID.WindowID_MainMenu));
        Assert.Equal(id, CoreDataManager.instance.CurrentPlayer.ID);
        // Attribute syncs after the rapid login reach the player object now in use.
        Assert.Same(CoreDataManager.instance.CurrentPlayer, CoreDataManager.instance.NetObjectDic[id]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NameOfNoneOrOverFourteenBytesIsRefusedWithItsHint()
    {
        Start("start-names", server.Value.BalancerPort);
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_CreateName);
        UICreateName create = Window<UICreateName>(WindowID.WindowID_CreateName);

        // Typing past 14 bytes puts back the last name that fitted.
        string fitting = create.inputField.text;
        UIInput.Type(create.inputField.gameObject, "怪兽怪兽怪兽");
        Assert.Equal(fitting, create.inputField.text);
        UIInput.Type(create.inputField.gameObject, "怪兽怪兽");
        Assert.Equal("怪兽怪兽", create.inputField.text);

        foreach (string refused in new[] { "", "ABCDEFGHIJKLMNO" })
        {
            create.inputField.text = refused;
            Click(WindowID.WindowID_CreateName, "N_Btn_Login");
            Assert.True(Shown(WindowID.WindowID_Tips));
            Assert.Equal(Text(1507), Label(WindowID.WindowID_Tips, "txt_content"));
            Assert.Equal(Text(1601), Label(WindowID.WindowID_Tips, "B_Btn_center/Text"));
            Assert.False(Shown(WindowID.WindowID_Loading));
            Click(WindowID.WindowID_Tips, "B_Btn_center");
            Run(0.5f);
            Assert.False(Shown(WindowID.WindowID_Tips));
        }
        create.inputField.text = "ABCDEFGHIJKLMN";
        Click(WindowID.WindowID_CreateName, "N_Btn_Login");
        Assert.False(Shown(WindowID.WindowID_Tips));
        Assert.True(Shown(WindowID.WindowID_Loading));
    }

    [Fact]
    public void WindowsLoadOnceSharedViewGetsItsScriptAndPopUpsStayAbove()
    {
        Start("start-windows", server.Value.BalancerPort);
        UICenterMasterManager manager = UICenterMasterManager.Instance;

        // Hiding a window never shown creates nothing.
        manager.HideWindow(WindowID.WindowID_Mail);
        Assert.Null(Window<UIBaseWindow>(WindowID.WindowID_Mail));

        // Showing again keeps the one instance; the pop-up goes under the root drawn above normal windows.
        UILogin login = Window<UILogin>(WindowID.WindowID_Login);
        manager.ShowWindow(WindowID.WindowID_Loading);
        manager.ShowWindow(WindowID.WindowID_Login);
        Assert.Same(login, Window<UILogin>(WindowID.WindowID_Login));
        Transform normalRoot = login.transform.parent, popUpRoot = Window<UILoading>(WindowID.WindowID_Loading).transform.parent;
        Assert.NotSame(normalRoot, popUpRoot);
        Assert.True(popUpRoot.GetSiblingIndex() > normalRoot.GetSiblingIndex());
        Assert.True(Shown(WindowID.WindowID_Loading));

        // Ids 1 and 2 share one view, each with its own script and its backdrop.
        manager.ShowHintWindow("a", "ok");
        manager.ShowHintWindow("b", "yes", null, "no", null);
        UITips tips = Window<UITips>(WindowID.WindowID_Tips);
        Assert.Equal("b", tips.txt_Msg.text);
        Assert.False(tips.btn_Center.gameObject.activeSelf);
        Assert.True(tips.btn_Left.gameObject.activeSelf && tips.btn_Right.gameObject.activeSelf);
        Assert.NotNull(GameUtility.FindDeepChild(tips.gameObject, "WindowBg"));
        manager.ShowWindow(WindowID.WindowID_MessageBox);
        UIMessageBox box = Window<UIMessageBox>(WindowID.WindowID_MessageBox);
        Assert.NotSame(tips.gameObject, box.gameObject);
        Assert.Null(box.GetComponent<UITips>());
        Assert.Same(popUpRoot, box.transform.parent);
        manager.CloseMessageBox();
        Assert.False(Shown(WindowID.WindowID_MessageBox));

        // Closing destroys; the next show loads a new one.
        manager.CloseWindow(WindowID.WindowID_Loading);
        Host.Step(0.05f);
        Assert.Null(Window<UILoading>(WindowID.WindowID_Loading));
        manager.HideAllShownWindow();
        Assert.False(Shown(WindowID.WindowID_Login));
        Assert.False(Shown(WindowID.WindowID_Tips));
        manager.ClearAllWindow();
        Host.Step(0.05f);
        Assert.Null(Window<UILogin>(WindowID.WindowID_Login));
        manager.ShowWindow(WindowID.WindowID_Login);
        Assert.NotSame(login, Window<UILogin>(WindowID.WindowID_Login));
        Assert.True(Shown(WindowID.WindowID_Login));
    }
}
