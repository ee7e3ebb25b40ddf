/*
 * A popup message box window. Awake finds its text and buttons by child name and wires the close
 * button to the central manager. A caller fills it with SetMsg and up to three button setters,
 * each adding a click listener; ShowWindow scales it in with an overshoot, and Hide plays a
 * punch-and-shrink before resetting and asking the manager to hide it. ResetWindow returns it to a
 * blank state, clearing button listeners and any pending timed Hide.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace UIFrameWork
{
    public class UIMessageBox : UIBaseWindow, IWindowAnimation
    {
        public Text txt_Msg;
        public Transform winScale;
        public Text txt_Center;
        public Text txt_Right;
        public Text txt_Left;
        public Button btn_Left;
        public Button btn_Right;
        public Button btn_Center;
        public Button btn_Close;
        /// <summary>
        /// _isShow gates EnterAnimation; ShowWindow sets it to true before starting the animation.
        /// </summary>
        private bool _isShow;
        private static UnityEngine.Events.UnityAction fl;


        protected override void SetWindowId()
        {
            this.ID = WindowID.WindowID_MessageBox;
        }

        public override void InitWindowOnAwake()
        {
            this.InitWindowCoreData();
            base.InitWindowOnAwake();
            // Lookups go by child name, so these names must match the prefab hierarchy; the text
            // lookups use a button path with a Text child.
            this.txt_Msg = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_content");
            this.btn_Center = GameUtility.FindDeepChild<Button>(this.gameObject, "B_Btn_center");
            this.btn_Right = GameUtility.FindDeepChild<Button>(this.gameObject, "B_Btn_right");
            this.btn_Left = GameUtility.FindDeepChild<Button>(this.gameObject, "B_Btn_left");
            this.btn_Close = GameUtility.FindDeepChild<Button>(this.gameObject, "B_Btn_close");
            this.txt_Center = GameUtility.FindDeepChild<Text>(this.gameObject, "B_Btn_center/Text");
            this.txt_Left = GameUtility.FindDeepChild<Text>(this.gameObject, "B_Btn_left/Text");
            this.txt_Right = GameUtility.FindDeepChild<Text>(this.gameObject, "B_Btn_right/Text");
            // The close listener is added once here, and ResetWindow does not clear btn_Close, so
            // it stays for every later use.
            this.btn_Close.onClick.AddListener(delegate
            {
                UICenterMasterManager.Instance.CloseMessageBox();
            });
        }

        protected override void InitWindowCoreData()
        {
            base.InitWindowCoreData();
            this.windowData.windowType = UIWindowType.PopUp;
            this.windowData.showMode = UIWindowShowMode.DoNothing;
            this.windowData.colliderMode = UIWindowColliderMode.WithBg;
        }

        public override void ResetWindow()
        {
            base.ResetWindow();
            this.txt_Msg.gameObject.SetActive(false);
            this.btn_Center.gameObject.SetActive(false);
            this.btn_Right.gameObject.SetActive(false);
            this.btn_Left.gameObject.SetActive(false);
            // Listeners are removed because each button setter adds another one; without this a
            // click would also run callbacks from earlier messages.
            this.btn_Center.onClick.RemoveAllListeners();
            this.btn_Right.onClick.RemoveAllListeners();
            this.btn_Left.onClick.RemoveAllListeners();
            // A timed close still pending from an earlier message must not close the next one.
            this.CancelInvoke("Hide");
        }

        public void SetMsg(string msg)
        {
            this.txt_Msg.gameObject.SetActive(true);
            this.txt_Msg.text = msg;
        }
        public void SetMsg(string msg, float delay)
        {
            this.txt_Msg.gameObject.SetActive(true);
            this.txt_Msg.text = msg;
            // Hide is scheduled by method name after delay seconds, and ResetWindow cancels it if
            // the box is reused first.
            this.Invoke("Hide", delay);
        }

        public void SetCenterBtnCallBack(string msg, Action callBack)
        {
            this.txt_Center.text = msg;
            this.btn_Center.gameObject.SetActive(true);
            // With a null callback the button is still shown and labelled, but clicking it adds no
            // action of its own.
            if (callBack != null)
            {
                this.btn_Center.onClick.AddListener(delegate
                {
                    callBack();
                });
            }
        }

        public void SetLeftBtnCallBack(string msg, Action callBack)
        {
            this.txt_Left.text = msg;
            this.btn_Left.gameObject.SetActive(true);
            if (callBack != null)
            {
                this.btn_Left.onClick.AddListener(delegate
                {
                    callBack();
                });
            }
        }

        public void SetRightBtnCallBack(string msg, Action callBack)
        {
            this.txt_Right.text = msg;
            this.btn_Right.gameObject.SetActive(true);
            if (callBack != null)
            {
                this.btn_Right.onClick.AddListener(delegate
                {
                    callBack();
                });
            }
        }

        public override void ShowWindow(BaseWindowContextData contextData)
        {
            this.gameObject.SetActive(true);
            this.ResetAnimation();
            // IsLock stays false while the entry animation runs and becomes true once it finishes.
            IsLock = false;
            this._isShow = true;
            this.EnterAnimation(delegate
            {
                this.winScale.DOScale(new Vector3(1f, 1f, 1f), 0.08f);
                IsLock = true;
            });
        }

        public void EnterAnimation(Action onComplete)
        {
            if (this._isShow)
            {
                // The window grows from zero to 1.15 in 0.1 s, then the completion settles it back
                // to 1 in 0.08 s, giving a brief overshoot.
                winScale.transform.localScale = Vector3.zero;
                this.winScale.DOScale(Vector3.one * 1.15f, 0.1f).OnComplete(delegate
                {
                    if (onComplete != null)
                    {
                        onComplete();
                        // Clearing the captured delegate keeps it from running again through this
                        // closure.
                        onComplete = null;
                    }
                });
            }
        }

        public void QuitAnimation(Action onComplete)
        {

        }

        public void ResetAnimation()
        {

        }

        public void Hide()
        {
            // The window punches out by 0.15 for 0.1 s, shrinks to half size in 0.03 s, and only
            // then is reset and hidden, so its contents stay visible during the animation.
            winScale.DOPunchScale(Vector3.one * 0.15f, 0.1f, 1, 0.08f).OnComplete(delegate
            {
                winScale.DOScale(Vector3.one * 0.5f, 0.03f).OnComplete(delegate
                {
                    this.ResetWindow();
                    UICenterMasterManager.Instance.HideWindow(ID);
                });
            });
        }
    }

}
