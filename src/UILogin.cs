/*
 * Login screen. The play button shows the loading window, starts a 10-second timeout coroutine and
 * asks AppInit to connect. StartGame registers LoginSuccess for the self-player-info message and
 * sends the login request. When that message arrives, the window waits 0.1s, hides itself, opens
 * name creation for new players and hides the loading window. init resets the button and texts,
 * and it is also the retry action of the timeout hint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UIFrameWork;
using IxrilorCustom;


    public class UILogin : UIBaseWindow {
        public Button btn_PlayGame;
        public Text text_Loading;
        public Text text_startGame;
        public Text txt_versions;
        #region 类的关联
        protected override void SetWindowId() {
            ID = WindowID.WindowID_Login;
        }
        #endregion 类的关联

        #region 类的初始化
        public override void InitWindowOnAwake() {
            base.InitWindowOnAwake();
            InitWindowCoreData();
            // The found children replace the serialized references; the click listener is added
            // only here, on awake.
            btn_PlayGame = GameUtility.FindDeepChild<Button>(this.gameObject, "N_Btn_PlayGame");
            text_startGame = GameUtility.FindDeepChild<Text>(this.gameObject, "text_startGame");
            text_Loading = GameUtility.FindDeepChild<Text>(this.gameObject, "text_Loading");
            txt_versions = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_versions");
            btn_PlayGame.onClick.AddListener(() =>
            {
                ConnectGame();
            });
            init();
            
        }
    #endregion 类的初始化
    public void ConnectGame()
    {
        if (AppInit.instance != null)
        {
            UIFrameWork.UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Loading);
            StartCoroutine(IsDisconnection());
            AppInit.instance.ConnectGame();
        }
    }

    public void StartGame()
    {
        RegisterUIEvent();
        Singleton<CoreDataManager>.GetInstance().SendLoginMsg();
    }

    public void RegisterUIEvent()
    {
        Singleton<MessageHandlerManager>.GetInstance().AddMsgCallBack((int)Message.Code.LOGIN_SELF_PLAYER_INFO, LoginSuccess, true);

    }

    public void LoginSuccess(ProtoBuf.IExtensible msg)
    {
        // ShowWindow runs 0.1s later on this component's coroutine, while the logged-in flag is
        // set at once.
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(ShowWindow, 0.1f));
        if (NetWorkManager.instance != null)
            NetWorkManager.instance.isLoginSuccess = true;
    }

    public IEnumerator IsDisconnection()
    {
        float time = 0;
        // Counts unscaled time, so the 10-second limit still runs out while the timescale is
        // paused.
        while (time <= 10)
        {
            time += Time.unscaledDeltaTime;
            yield return 0;
        }
        if (time > 10)
        {
            UIFrameWork.UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Loading);
            // init is given as the hint's action, which resets the play button for another try.
            UIFrameWork.UICenterMasterManager.Instance.ShowHintWindow("网络异常", "重新登陆", init, eHintWindowIcon.Null, true);
        }
    }
    public void ShowWindow()
    {
        UIFrameWork.UICenterMasterManager.Instance.HideWindow(ID);
        if (CoreDataManager.instance.isNewPlayer)
        {
            UIFrameWork.UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_CreateName);
            // Auto-entry picks a random name and logs in without waiting for player input.
            if (AppInit.instance.isAutoEnterGame)
            {
                UIFrameWork.UICenterMasterManager.Instance.GetGameWindowScript<UICreateName>(WindowID.WindowID_CreateName).RandomName();
                UIFrameWork.UICenterMasterManager.Instance.GetGameWindowScript<UICreateName>(WindowID.WindowID_CreateName).Login();
            }
        }
        else {
        }
        UIFrameWork.UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Loading);
        init();
    }
    public void init()
    {
        text_startGame.text = Singleton<CoreStaticData>.GetInstance().GetText(1502);
        text_Loading.text = Singleton<CoreStaticData>.GetInstance().GetText(1501);
        text_Loading.gameObject.SetActive(false);
        btn_PlayGame.gameObject.SetActive(true);
        txt_versions.text = string.Format("versions:{0}", Application.version);
    }
}
