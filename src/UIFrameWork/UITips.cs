/*
 * Shows a pop-up prompt with a message, an optional icon and up to three buttons, each tied to a
 * caller's callback. Callers fill it through SetMsg, SetIcon and the three button setters.
 * ShowWindow then scales it in from zero, overshooting to 1.15 before settling back to 1. Closing
 * goes through Hide, reached from a button whose closeOnClick is true or from the delayed invoke
 * queued by the timed SetMsg. Hide plays a punch and a shrink, then ResetWindow clears the icon,
 * buttons, listeners and any pending timed close before the window manager hides the window.
 */
using System;
using DG.Tweening;
using IxrilorCustom;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

namespace UIFrameWork
{
    public class UITips : UIBaseWindow, IWindowAnimation
    {
        /// <summary>
        /// Content area moved by SetContentTransform; like winScale it is not looked up in
        /// InitWindowOnAwake, so it keeps whatever reference was assigned to the field.
        /// </summary>
        public RectTransform rect_content;

        public Image img_Icon;

        public Text txt_Msg;

        /// <summary>
        /// Scaled by EnterAnimation and Hide, which use it without a null check, so it has to be
        /// assigned before the tip is shown or closed.
        /// </summary>
        public Transform winScale;


        public Text txt_Center;
        public Text txt_Right;
        public Text txt_Left;

        public Button btn_Left;
        public Button btn_Right;
        public Button btn_Center;

        #region 初始化
        protected override void SetWindowId()
        {
            ID = WindowID.WindowID_Tips;
        }

        /// <summary>
        /// Core window data is set before the base awake runs; the lookups then replace the
        /// message, icon and button fields by child name, overwriting any references already
        /// assigned to them.
        /// </summary>
        public override void InitWindowOnAwake()
        {
            InitWindowCoreData();
            base.InitWindowOnAwake();

            txt_Msg = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_content");
            btn_Center = GameUtility.FindDeepChild<Button>(this.gameObject, "B_Btn_center");
            btn_Right = GameUtility.FindDeepChild<Button>(this.gameObject, "B_Btn_right");
            btn_Left = GameUtility.FindDeepChild<Button>(this.gameObject, "B_Btn_left");

            txt_Center = GameUtility.FindDeepChild<Text>(this.gameObject, "B_Btn_center/Text");
            txt_Left = GameUtility.FindDeepChild<Text>(this.gameObject, "B_Btn_left/Text");
            txt_Right = GameUtility.FindDeepChild<Text>(this.gameObject, "B_Btn_right/Text");

            img_Icon = GameUtility.FindDeepChild<Image>(this.gameObject, "img_icon");
        }

        protected override void InitWindowCoreData()
        {
            base.InitWindowCoreData();
            windowData.windowType = UIWindowType.PopUp;
            windowData.showMode = UIWindowShowMode.DoNothing;
            windowData.colliderMode = UIWindowColliderMode.WithBg;
        }
        #endregion
        /// <summary>
        /// Does not call base.ShowWindow; it only activates the object and plays the scale-in.
        /// IsLock is false while the scale runs and becomes true once the overshoot ends and the
        /// 0.08 s settle back to 1 has been started.
        /// </summary>
        public override void ShowWindow(BaseWindowContextData contextData)
        {
            this.gameObject.SetActive(true);
            IsLock = false;
            EnterAnimation(delegate
            {
                winScale.DOScale(new Vector3(1, 1, 1), 0.08f);
                IsLock = true;
            });
        }

        /// <summary>
        /// Returns the tip to a blank state for the next use: icon and all three buttons hidden and
        /// their listeners dropped, since each button setter adds one more listener rather than
        /// replacing the old one.
        /// </summary>
        public override void ResetWindow()
        {
            base.ResetWindow();
            SetObjActive(img_Icon.gameObject, false);
            SetObjActive(btn_Center.gameObject, false);
            SetObjActive(btn_Right.gameObject, false);
            SetObjActive(btn_Left.gameObject, false);


            btn_Center.onClick.RemoveAllListeners();
            btn_Right.onClick.RemoveAllListeners();
            btn_Left.onClick.RemoveAllListeners();
            // A timed close still pending from an earlier tip must not close the next one.
            CancelInvoke("Hide");
        }


        /// <summary>
        /// 设置 Tips的内置Icon
        /// </summary>
        /// <param name="type">类型</param>
        public void SetIcon(eHintWindowIcon type)
        {
            // The icon is shown only when the image exists and the type is not EmptyWindowIcon;
            // the content is then shifted to make room for it, otherwise it goes back to the
            // default position.
            if (img_Icon != null && type != eHintWindowIcon.EmptyWindowIcon)
            {
                SetObjActive(img_Icon.gameObject, true);
                // Types with no case in GetIconFromHintWindowIcon get a null sprite here.
                img_Icon.sprite = GetIconFromHintWindowIcon(type);
                img_Icon.SetNativeSize();

                SetContentTransform(false);
            }
            else
            {
                SetObjActive(img_Icon.gameObject, false);
                SetContentTransform(true);
            }

        }

        /// <summary>
        /// 设置 内容区域Transform
        /// </summary>
        /// <param name="value">true为默认，没有Icon，false为有Icon</param>
        public void SetContentTransform(bool value)
        {
            // Example: true gives (0, 70, 0) and false gives (40, 70, 0), so an icon moves the
            // content 40 units along x while y stays 70.
            if (value)
            {
                this.rect_content.anchoredPosition3D = new Vector3(0, 70, 0);
            }
            else
            {
                this.rect_content.anchoredPosition3D = new Vector3(40, 70, 0);
            }
        }

        /// <summary>
        /// 设置Tips只显示文本
        /// </summary>
        /// <param name="msg"></param>
        public void SetMsg(string msg)
        {
            SetObjActive(txt_Msg.gameObject, true);
            if (txt_Msg != null)
                txt_Msg.text = msg;
        }
        /// <summary>
        /// 设置Tips只显示文本，并自动关闭
        /// </summary>
        /// <param name="msg">文本内容</param>
        /// <param name="delay">延迟关闭时间</param>
        public void SetMsg(string msg, float delay)
        {
            SetObjActive(txt_Msg.gameObject, true);
            if (txt_Msg != null)
                txt_Msg.text = msg;

            // Queued by method name with MonoBehaviour.Invoke and cancelled by the same name in
            // ResetWindow, so closing the tip early does not let this delayed Hide close the next
            // tip.
            this.Invoke("Hide", delay);
        }


        /// <summary>
        /// 设置Tips确认按钮
        /// </summary>
        /// <param name="msg">按钮显示内容</param>
        /// <param name="callBack">CallBack</param>
        /// <param name="closeOnClick">确认后是否关闭 </param>
        public void SetCenterBtnCallBack(string msg, Action callBack, bool closeOnClick)
        {
            SetObjActive(btn_Center.gameObject, true);
            if (txt_Center != null)
                txt_Center.text = msg;

            // The listener runs the caller's callback first and closes only when closeOnClick is
            // true, so false leaves the tip open after the click; the left and right buttons
            // follow the same rule.
            btn_Center.onClick.AddListener(delegate
            {
                if (callBack != null)
                    callBack();
                SetTipsHide(closeOnClick);
            });
        }

        /// <summary>
        /// 设置 Tips左侧按钮
        /// </summary>
        /// <param name="msg">按钮文本内容</param>
        /// <param name="callBack">CallBack</param>
        /// <param name="closeOnClick">确认后是否关闭 </param>
        public void SetLeftBtnCallBack(string msg, Action callBack, bool closeOnClick)
        {
            SetObjActive(btn_Left.gameObject, true);
            if (txt_Left != null)
                txt_Left.text = msg;

            btn_Left.onClick.AddListener(delegate
            {
                if (callBack != null)
                    callBack();
                SetTipsHide(closeOnClick);
            });
        }
        /// <summary>
        /// 设置 Tips右侧按钮
        /// </summary>
        /// <param name="msg">按钮文本内容</param>
        /// <param name="callBack">CallBack</param>
        /// <param name="closeOnClick">确认后是否关闭 </param>
        public void SetRightBtnCallBack(string msg, Action callBack, bool closeOnClick)
        {
            SetObjActive(btn_Right.gameObject, true);
            if (txt_Right != null)
                txt_Right.text = msg;

            btn_Right.onClick.AddListener(delegate
            {
                if (callBack != null)
                    callBack();
                SetTipsHide(closeOnClick);
            });
        }

        /// <summary>
        /// 隐藏事件
        /// </summary>
        /// <param name="closeOnClick"></param>
        public void SetTipsHide(bool closeOnClick)
        {
            if (closeOnClick)
                Hide();
        }
        #region UI动画
        /// <summary>
        /// 打开动画
        /// </summary>
        /// <param name="onComplete"></param>
        public void EnterAnimation(System.Action onComplete)
        {
            // Starts from zero scale and overshoots to 1.15 over 0.1 s; the callback clears its
            // own reference after running, so onComplete fires at most once for this tween.
            winScale.transform.localScale = Vector3.zero;

            winScale.DOScale(Vector3.one * 1.15f, 0.1f).OnComplete(() =>
            {
                if (onComplete != null)
                {
                    onComplete();
                    onComplete = null;
                }
            });
        }
        /// <summary>
        /// 关闭动画
        /// </summary>
        /// <param name="onComplete"></param>
        public void QuitAnimation(System.Action onComplete)
        {

        }
        /// <summary>
        /// 重置动画
        /// </summary>
        public void ResetAnimation()
        {
        }
        /// <summary>
        /// 关闭
        /// </summary>
        public void Hide()
        {
            // Close sequence: a 0.15 punch over 0.1 s with one vibration, then a shrink to half
            // size over 0.03 s; only after both does ResetWindow clear the tip and the manager
            // hide the window by ID.
            winScale.DOPunchScale(Vector3.one * 0.15f, 0.1f, 1, 0.08f).OnComplete(() =>
            {
                winScale.DOScale(Vector3.one * 0.5f, 0.03f).OnComplete(() =>
                {
                    ResetWindow();
                    UICenterMasterManager.Instance.HideWindow(ID);
                });
            });
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 设置对象活动状态
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public void SetObjActive(GameObject obj, bool value)
        {
            // Null objects are ignored, and SetActive is skipped when the state already matches.
            if (obj != null)
            {
                if (obj.activeSelf != value)
                {
                    obj.SetActive(value);
                }
            }
        }


        /// <summary>
        /// 转换Icon图片
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Sprite GetIconFromHintWindowIcon(eHintWindowIcon type)
        {
            Sprite result = null;

            // Only coin and disconnected map to a sprite; every other type, EmptyWindowIcon
            // included, returns null.
            switch (type)
            {
                case eHintWindowIcon.coin:
                    result = ResourcesManager.GetInstance().GetSprite("maibaoshi");
                    break;
                case eHintWindowIcon.disconnected:
                    result = ResourcesManager.GetInstance().GetSprite("duanxian");
                    break;
            }
            return result;
        }
        #endregion
    }
}
