using monster;
using UIFrameWork;
using UnityEngine;

/// <summary>
/// Controller of the "MainGame" scene. Init sets up a match from the stored enter reply: the
/// battle window, the minimap size from the map table, the ranking, then the objects. On the
/// first entry the reply came before the scene, so it inits itself; on a replay the reply calls
/// Init. It ticks MainGameManager and carries the joystick.
/// </summary>
public class GameCtrl : MonoBehaviour
{
    /// <summary>Name of the camera controller and key of its follow function.</summary>
    public const string CameraName = "MainCamera";
    public const string FollowKey = "BattleTop";

    public static GameCtrl Instance;

    private bool m_inited;

    void Awake()
    {
        Instance = this;
        gameObject.AddComponent<JoystickCtrl>();
    }

    void Start()
    {
        if (!m_inited)
        {
            Init();
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Update()
    {
        Singleton<MainGameManager>.GetInstance().Tick(Time.deltaTime);
    }

    public void Init()
    {
        m_inited = true;
        // A replay comes here without a scene load: what the last match left is cleared first.
        StopAllCoroutines();
        MainGameManager manager = Singleton<MainGameManager>.GetInstance();
        manager.ClearCurrMap();
        oSERVER_ENTER_GAME_AWS info = CoreDataManager.IsInstanced ? CoreDataManager.instance.EnterGameInfo : null;
        if (info != null && info.code != (int)ErrorCode.ERROR_NO_ERROR)
        {
            IxrilorCustom.Debug.Error("enter game refused, code : " + info.code);
            return;
        }
        manager.screenRate = (float)Screen.width / Screen.height;
        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_MainGame);
        UIMainGame ui = manager.GameUI;
        MAP map = GetMap(info);
        if (ui != null)
        {
            if (map != null)
            {
                ui.SetMapSize(map.MapWidth, map.MapHeight);
            }
            ui.InitRank(manager.currWinCondition);
        }
        manager.StartGame();
        Singleton<CreateObjCenter>.GetInstance().CreateMapObjs(info);
    }

    /// <summary>The first map of the scene config that the map table has.</summary>
    private MAP GetMap(oSERVER_ENTER_GAME_AWS info)
    {
        CoreStaticData data = Singleton<CoreStaticData>.GetInstance();
        SCENE scene;
        if (info == null || !data.sceneDic.TryGetValue(info.scene_config_id, out scene))
        {
            return null;
        }
        foreach (int mapId in scene.Maps)
        {
            if (data.mapDic.ContainsKey(mapId))
            {
                return data.mapDic[mapId];
            }
        }
        return null;
    }

    /// <summary>
    /// The main camera follows the target from straight above; its controller is set up on the
    /// first call (inactive while it is added, so its Awake sees the settings).
    /// </summary>
    public static void FollowRole(Transform target)
    {
        Camera cam = Camera.main;
        if (cam.GetComponent<CameraCtrl>() == null)
        {
            BattleTopCamera top = ScriptableObject.CreateInstance<BattleTopCamera>();
            top.angle = 0;
            top.height = 0;
            top.distance = 1000;
            cam.gameObject.SetActive(false);
            CameraCtrl ctrl = cam.gameObject.AddComponent<CameraCtrl>();
            ctrl.CameraName = CameraName;
            ctrl.cameraInfos.Add(new CameraInfo() { Function = top, type = CameraManager.CameraAnimType.TopFollow, NameID = FollowKey });
            cam.gameObject.SetActive(true);
        }
        CameraManager.instance.CameraFollowStart(CameraName, FollowKey, target);
    }

    public static void ShakeCamera(float time, float strength)
    {
        CameraManager.instance.SetCameraShake(CameraName, FollowKey, time, strength);
    }
}
