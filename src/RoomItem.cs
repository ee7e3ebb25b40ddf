using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 游戏房间item
/// </summary>
public class RoomItem : MonoBehaviour {

    /// <summary>
    /// 按钮内文本
    /// </summary>
    public Text txt_btnName;
    /// <summary>
    /// 按钮背景
    /// </summary>
    public Image img_roomIcon;
    /// <summary>
    /// 房间按钮事件
    /// </summary>
    public Button btn_roomBtn;
    /// <summary>
    /// 设置文本
    /// </summary>
    /// <param name="name"></param>
    public void SetBtnName(string name)
    {
        if(txt_btnName != null)
        {
            txt_btnName.text = name;
        }
    }
    /// <summary>
    /// 设置背景图
    /// </summary>
    /// <param name="spr"></param>
    public void SetRoomIcon(Sprite spr)
    {
        if (img_roomIcon != null)
        {
            img_roomIcon.sprite = spr;
        }
    }
    /// <summary>
    /// 设置按钮
    /// </summary>
    /// <param name="_event"></param>
    public void SetRoomBtn(System.Action _event)
    {
        if (btn_roomBtn != null)
        {
            // Adds a listener without removing earlier ones, so repeated calls stack and all of
            // them fire on one click. A null _event is allowed and does nothing.
            btn_roomBtn.onClick.AddListener(() =>
            {
                if (_event != null)
                {
                    _event();
                }
            });
        }
    }
}
