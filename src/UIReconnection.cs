/*
 * Registers the reconnection window id; showing it only activates the game object and ignores any
 * context data.
 */
using UnityEngine;
using UnityEngine.UI;
using UIFrameWork;

public class UIReconnection : UIBaseWindow
{
    protected override void SetWindowId()
    {
        ID = WindowID.WindowID_Reconnection;
    }

    public override void ShowWindow(BaseWindowContextData contextData)
    {
        gameObject.SetActive(true);
    }
}
