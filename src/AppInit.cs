using System.Collections;
using monster;
using ProtoBuf;
using UIFrameWork;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: creates what the start scene held and keeps it across scene loads, shows Login,
/// connects to the balancer on Play, logs in once the gate is connected, shows the main menu after
/// login, and reconnects when the gate link drops after login.
/// </summary>
public class AppInit : MonoBehaviour
{
    public static AppInit instance;

    /// <summary>Bot mode: random name, automatic match entry, respawn and replay.</summary>
    public bool isAutoEnterGame;

    /// <summary>Set by the match room each time it opens.</summary>
    public bool isEnterGameRegister;

    private bool menuShown;
    private bool reconnecting;

    void Awake()
    {
        instance = this;
        // A fresh start is not logged in (the flag is static).
        CoreDataManager.LoginSuccess = false;
        DontDestroyOnLoad(gameObject);
        Keep<CoreDataManager>("CoreDataManager");
        Keep<NetWorkManager>("NetWorkManager");
        GameObject uiRoot = new GameObject("UI Root");
        DontDestroyOnLoad(uiRoot);
        uiRoot.AddComponent<Canvas>();
        uiRoot.AddComponent<CanvasScaler>();
        new GameObject("UICamera").AddComponent<Camera>().transform.SetParent(uiRoot.transform, false);
        uiRoot.AddComponent<UICenterMasterManager>();
        Keep<HttpDataManager>("HttpDataManager");
        NetWorkManager.instance.OnEvtConnected = OnConnected;
        NetWorkManager.instance.OnEvtConnectFailed = OnConnectFailed;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private static void Keep<T>(string objName) where T : Component
    {
        GameObject go = new GameObject(objName);
        DontDestroyOnLoad(go);
        go.AddComponent<T>();
    }

    void Start()
    {
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Login);
        // Bot mode needs no input: Play is pressed at once.
        if (isAutoEnterGame)
        {
            UICenterMasterManager.Instance.GetGameWindowScript<UILogin>(WindowID.WindowID_Login).ConnectGame();
        }
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void Update()
    {
        // The menu shows once the login reply has hidden the Login window; a new player gets it
        // when the character push follows the accepted name.
        if (!menuShown && CoreDataManager.LoginSuccess && !IsShown(WindowID.WindowID_Login))
        {
            menuShown = true;
            // Its constructor registers the match callbacks, which must be in place before a match.
            Singleton<MessageEventRegister>.GetInstance();
            NetWorkManager.instance.OnEvtDisconnect = OnGateDrop;
            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_MainMenu);
            HttpDataManager.Instance.GetRankInfo();
            if (isAutoEnterGame)
            {
                StartCoroutine(AutoEnter());
            }
        }
    }

    private static bool IsShown(WindowID id)
    {
        UIBaseWindow window = UICenterMasterManager.Instance.GetGameWindowScript<UIBaseWindow>(id);
        return window != null && window.gameObject.activeSelf;
    }

    private IEnumerator AutoEnter()
    {
        // The list pushes that follow the login arrive first.
        yield return new WaitForSeconds(1f);
        UICenterMasterManager.Instance.GetGameWindowScript<UIMainMenu>(WindowID.WindowID_MainMenu).AutoEnter();
    }

    /// <summary>Connects to the load balancer, whose answer names the gate.</summary>
    public void ConnectGame()
    {
        NetWorkManager net = NetWorkManager.instance;
        net.ip = net.m_defaultIp;
        net.port = net.m_defaultPort;
        net.Connect();
    }

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// The balancer link needs nothing. On the gate link the login is sent, or after a drop the
    /// rapid login by the token of the first login.
    /// </summary>
    private void OnConnected()
    {
        NetWorkManager net = NetWorkManager.instance;
        if (net.ip == net.m_defaultIp && net.port == net.m_defaultPort)
        {
            return;
        }
        if (reconnecting)
        {
            MessageHandlerManager.Instance.AddMsgCallBack((int)ServerProtoID.SERVER_MSG_CHARACTER_INFO_PUSH, OnReconnected, true);
            CoreDataManager.instance.SendRepairLogin();
        }
        else
        {
            UICenterMasterManager.Instance.GetGameWindowScript<UILogin>(WindowID.WindowID_Login).StartGame();
        }
    }

    /// <summary>The gate link dropped after login: the reconnection window shows and the gate is connected again.</summary>
    private void OnGateDrop()
    {
        reconnecting = true;
        // In a match the re-sent game state rebuilds the match without counting another game start.
        if (SceneManager.GetActiveScene().name == "MainGame")
        {
            MainGameManager.GetInstance().isReconnect = true;
        }
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Reconnection);
        NetWorkManager.instance.Connect();
    }

    private void OnConnectFailed()
    {
        if (reconnecting)
        {
            StartCoroutine(Reconnect());
        }
    }

    private IEnumerator Reconnect()
    {
        // A failed reconnect is tried again every two seconds while the window shows.
        yield return new WaitForSeconds(2f);
        NetWorkManager.instance.Connect();
    }

    /// <summary>The character info after the rapid login: the same player is back.</summary>
    private void OnReconnected(IExtensible msg)
    {
        reconnecting = false;
        UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Reconnection);
        if (IsShown(WindowID.WindowID_MainMenu))
        {
            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_MainMenu);
        }
    }

    /// <summary>What the "MainGame" scene held: the main camera and GameCtrl.</summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "MainGame")
        {
            new GameObject("Main Camera").AddComponent<Camera>().tag = "MainCamera";
            new GameObject("GameCtrl").AddComponent<GameCtrl>();
        }
    }
}
