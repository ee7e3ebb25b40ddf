using System;
using System.Collections.Generic;
using UnityEngine;

namespace UIFrameWork
{
    /// <summary>
    /// Window manager on the persistent "UI Root". A window's view is loaded on its first show and
    /// kept by id under the root of its type; pop-ups render above normal windows.
    /// </summary>
    public class UICenterMasterManager : MonoBehaviour
    {
        public static UICenterMasterManager Instance { get; private set; }

        /// <summary>The camera of the UI root (a child named "UICamera").</summary>
        public Camera UICamera { get; private set; }

        private readonly Dictionary<WindowID, UIBaseWindow> allWindows = new Dictionary<WindowID, UIBaseWindow>();
        private Transform normalRoot;
        private Transform popUpRoot;

        void Awake()
        {
            Instance = this;
            UICamera = GetComponentInChildren<Camera>();
            // Later siblings render on top, so the pop-up root comes second.
            normalRoot = AddRoot("NormalRoot");
            popUpRoot = AddRoot("PopUpRoot");
        }

        private Transform AddRoot(string rootName)
        {
            Transform root = new GameObject(rootName).transform;
            root.SetParent(transform, false);
            return root;
        }

        /// <summary>
        /// The window of id, created synchronously (Awake included) from its view when asked;
        /// null when it does not exist and create is false.
        /// </summary>
        private UIBaseWindow GetWindow(WindowID id, bool create)
        {
            UIBaseWindow window;
            if (allWindows.TryGetValue(id, out window) && window != null)
            {
                return window;
            }
            if (!create)
            {
                return null;
            }
            GameObject view = Resources.Load<GameObject>(UIResourceDefine.UIPrefabPath + UIResourceDefine.windowPrefabPath[(int)id]);
            GameObject go = Instantiate(view);
            go.name = view.name;
            window = go.GetComponent<UIBaseWindow>();
            if (window == null)
            {
                window = AddSharedWindow(go, id);
            }
            go.transform.SetParent(window.WindowData.windowType == UIWindowType.PopUp ? popUpRoot : normalRoot, false);
            if (window.WindowData.colliderMode == UIWindowColliderMode.WithBg)
            {
                GameUtility.AddColliderBgToTarget(go, false);
            }
            allWindows[id] = window;
            return window;
        }

        /// <summary>
        /// Ids 1 and 2 share the view Popup/UITips, which carries no window script: the script of
        /// the asked id is added (its Awake finds the children) and given the view's references.
        /// </summary>
        private static UIBaseWindow AddSharedWindow(GameObject go, WindowID id)
        {
            Transform winScale = GameUtility.FindDeepChild(go, "winScale");
            if (id == WindowID.WindowID_MessageBox)
            {
                UIMessageBox box = go.AddComponent<UIMessageBox>();
                box.winScale = winScale;
                return box;
            }
            UITips tips = go.AddComponent<UITips>();
            tips.winScale = winScale;
            tips.rect_content = GameUtility.FindDeepChild<RectTransform>(go, "rect_content");
            return tips;
        }

        /// <summary>
        /// Shows the window (loading it on first use) on top of its root. The window's own
        /// ShowWindow runs on every call, even when it is already shown.
        /// </summary>
        public void ShowWindow(WindowID id, ShowWindowData data = null)
        {
            UIBaseWindow window = GetWindow(id, true);
            WindowCoreData core = window.WindowData;
            if (core.showMode == UIWindowShowMode.HideOtherWindow)
            {
                HideOtherWindows(window, false);
            }
            else if (core.navigationMode == UIWindowNavigationMode.NormalNavigation)
            {
                // A navigation root (the main menu) replaces the other normal windows.
                HideOtherWindows(window, true);
            }
            if (data != null && data.forceResetWindow)
            {
                window.ResetWindow();
            }
            window.transform.SetAsLastSibling();
            window.ShowWindow(data == null ? null : data.contextData);
        }

        private void HideOtherWindows(UIBaseWindow window, bool normalOnly)
        {
            foreach (UIBaseWindow other in new List<UIBaseWindow>(allWindows.Values))
            {
                if (other != null && other != window && other.gameObject.activeSelf && (!normalOnly || other.WindowData.windowType == UIWindowType.Normal))
                {
                    other.HideWindow();
                }
            }
        }

        /// <summary>Hides through the window's own HideWindow; a window never created is left alone.</summary>
        public void HideWindow(WindowID id, Action onComplete = null)
        {
            UIBaseWindow window = GetWindow(id, false);
            if (window != null)
            {
                window.HideWindow(onComplete);
            }
            else if (onComplete != null)
            {
                onComplete();
            }
        }

        /// <summary>The window's script, shown or hidden; null if it was never created.</summary>
        public T GetGameWindowScript<T>(WindowID id) where T : UIBaseWindow
        {
            return GetWindow(id, false) as T;
        }

        /// <summary>Hides the window, then destroys it; the next show loads it again.</summary>
        public void CloseWindow(WindowID id)
        {
            UIBaseWindow window = GetWindow(id, false);
            if (window != null)
            {
                window.HideWindow();
                Destroy(window.gameObject);
            }
            allWindows.Remove(id);
        }

        public void HideAllShownWindow()
        {
            foreach (UIBaseWindow window in new List<UIBaseWindow>(allWindows.Values))
            {
                if (window != null && window.gameObject.activeSelf)
                {
                    window.HideWindow();
                }
            }
        }

        /// <summary>Destroys every window.</summary>
        public void ClearAllWindow()
        {
            foreach (UIBaseWindow window in allWindows.Values)
            {
                if (window != null)
                {
                    Destroy(window.gameObject);
                }
            }
            allWindows.Clear();
        }

        /// <summary>Puts the window last in its root, above the other windows there.</summary>
        public void MoveToRootBottom(WindowID id)
        {
            UIBaseWindow window = GetWindow(id, false);
            if (window != null)
            {
                window.transform.SetAsLastSibling();
            }
        }

        /// <summary>A tip with one centre button that closes it.</summary>
        public void ShowHintWindow(string msg, string btnText)
        {
            ShowHintWindow(msg, btnText, null, eHintWindowIcon.EmptyWindowIcon, true);
        }

        /// <summary>A tip with two buttons, left and right; either closes it after its callback.</summary>
        public void ShowHintWindow(string msg, string leftText, Action leftCallBack, string rightText, Action rightCallBack)
        {
            UITips tips = ShowTips(msg, eHintWindowIcon.EmptyWindowIcon);
            tips.SetLeftBtnCallBack(leftText, leftCallBack, true);
            tips.SetRightBtnCallBack(rightText, rightCallBack, true);
        }

        /// <summary>A tip with an icon and one centre button.</summary>
        public void ShowHintWindow(string msg, string btnText, Action callBack, eHintWindowIcon icon, bool closeOnClick)
        {
            ShowTips(msg, icon).SetCenterBtnCallBack(btnText, callBack, closeOnClick);
        }

        private UITips ShowTips(string msg, eHintWindowIcon icon)
        {
            ShowWindow(WindowID.WindowID_Tips);
            UITips tips = GetGameWindowScript<UITips>(WindowID.WindowID_Tips);
            // Each tip starts blank: the buttons and listeners of an earlier tip are dropped.
            tips.ResetWindow();
            tips.SetIcon(icon);
            tips.SetMsg(msg);
            return tips;
        }

        public void CloseMessageBox()
        {
            HideWindow(WindowID.WindowID_MessageBox);
        }
    }
}
