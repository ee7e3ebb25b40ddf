/*
 * A pop-up window that plays a scale-in animation when shown and a punch-and-shrink animation
 * before the central window manager hides it. Awake finds the close button by child name and wires
 * it to Hide. ShowWindow runs EnterAnimation and settles the final scale in its callback.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UIFrameWork;
using DG.Tweening;
using IxrilorCustom;

public class UIShare : UIFrameWork.UIBaseWindow, IWindowAnimation
{
    public Transform winScale;

    public Button btn_Close;
    protected override void SetWindowId()
    {
        ID = WindowID.WindowID_Share;
    }

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        InitWindowCoreData();

        btn_Close = GameUtility.FindDeepChild<Button>(this.gameObject, "B_Btn_Close");
        btn_Close.onClick.AddListener(() => { Hide(); });

    }

    protected override void InitWindowCoreData()
    {
        base.InitWindowCoreData();
        windowData.windowType = UIWindowType.PopUp;
    }

    public override void ShowWindow(BaseWindowContextData contextData = null)
    {
        base.ShowWindow(contextData);

        IsLock = false;
        // IsLock stays false while the panel grows from zero to 1.15. The callback then eases it
        // back to 1.0 over 0.08 seconds and sets IsLock true.
        EnterAnimation(() =>
        {
            winScale.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.08f);
            IsLock = true;
        });
    }


    public void EnterAnimation(Action onComplete)
    {
        // Each show restarts from zero scale. Clearing onComplete inside the closure limits the
        // callback to one call per tween.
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

    public void QuitAnimation(Action onComplete)
    {

    }

    public void ResetAnimation()
    {

    }

    void Hide()
    {
        // Hiding waits for both tweens: first a 0.15 punch over 0.1 seconds, then a shrink to half
        // size over 0.03 seconds. Only after that does the manager hide the window.
        winScale.DOPunchScale(Vector3.one * 0.15f, 0.1f, 1, 0.08f).OnComplete(() =>
        {
            winScale.DOScale(Vector3.one * 0.5f, 0.03f).OnComplete(() =>
            {
                UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Share);
            });

        });

    }


}
