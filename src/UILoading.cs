/*
 * Loading popup with a spinning image. InitWindowOnAwake finds the image by child name. Each
 * ShowWindow activates the object, moves the window to the bottom of the root through the UI
 * manager, and starts the spin if the image is not already tweening. ShowWindow does not call the
 * base ShowWindow.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UIFrameWork;

public class UILoading : UIBaseWindow {
    public Image img_juhua;

    #region 类的关联
    protected override void SetWindowId() {
        ID = WindowID.WindowID_Loading;
    }
    #endregion 类的关联

    #region 类的初始化
    public override void InitWindowOnAwake() {
        base.InitWindowOnAwake();
        InitWindowCoreData();
        // The child found by name replaces any serialized reference, so this lookup has to succeed
        // before RotateImage runs.
        img_juhua = GameUtility.FindDeepChild<Image>(this.gameObject, "JuHua");
    }
    #endregion 类的初始化

    #region 类的主要功能
    public override void ShowWindow(BaseWindowContextData contextData = null) {
        gameObject.SetActive(true);
        UIFrameWork.UICenterMasterManager.Instance.MoveToRootBottom(ID);
        RotateImage();
        UIFrameWork.UICenterMasterManager.Instance.MoveToRootBottom(ID);
    }

    protected override void InitWindowCoreData() {
        base.InitWindowCoreData();
        windowData.windowType = UIWindowType.PopUp;
    }

    public override void HideWindow(System.Action action = null) {
        base.HideWindow(action);
    }
    #endregion 类的主要功能
    public void RotateImage()
    {
        // FastBeyond360 is needed so a -360 target counts as a full turn; SetLoops(-1) repeats it
        // every 1.5s forever. It is started once; later shows find it still turning.
        if (!DOTween.IsTweening(img_juhua.transform))
        {
            img_juhua.transform.DORotate(new Vector3(0, 0, -360f), 1.5f, RotateMode.FastBeyond360).SetLoops(-1);
        }
    }
    #region 类的方法
    #endregion 类的方法
}
