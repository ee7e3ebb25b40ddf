using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MailItem : MonoBehaviour {

    /// <summary>
    /// Set through SetMailId; identifies the mail this row shows.
    /// </summary>
    public long mailId;
    /// <summary>
    /// 邮件按钮
    /// </summary>
    public Button btn_mail;
    /// <summary>
    /// 邮件图标
    /// </summary>
    public Image img_mailItemIcon;
    /// <summary>
    /// 邮件标题
    /// </summary>
    public Text txt_mailItemTitle;
    /// <summary>
    /// 邮件发送者
    /// </summary>
    public Text txt_mailItemSender;
    /// <summary>
    /// 邮件收到时间
    /// </summary>
    public Text txt_mailItemDays;
    /// <summary>
    /// 设置邮件已读未读的显示效果
    /// </summary>
    /// <param name="isRead"></param>
    public void SetReadMark(bool isRead)
    {
        if (isRead)
        {
            img_mailItemIcon.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("youjiany");
            // DOFade with 0 duration applies the alpha at once: 0.5 dims read mail, and 1 restores
            // unread mail.
            txt_mailItemTitle.DOFade(0.5f,0f);
            txt_mailItemDays.DOFade(0.5f,0f);
        }
        else
        {
            img_mailItemIcon.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("youjianw");
            txt_mailItemTitle.DOFade(1f,0f);
            txt_mailItemDays.DOFade(1f, 0f);
        }
        // Native size is reapplied after the swap because the read and unread icons can differ in
        // size.
        img_mailItemIcon.SetNativeSize();

    }
    /// <summary>
    /// 设置邮件标题
    /// </summary>
    /// <param name="content"></param>
    public void SetTitle(string content)
    {
        SetText(txt_mailItemTitle, content);
    }
    /// <summary>
    /// 设置邮件发送者
    /// </summary>
    /// <param name="name"></param>
    public void SetAddresser(string name)
    {
        SetText(txt_mailItemSender, name);
    }
    /// <summary>
    /// 设置邮件接收时间
    /// </summary>
    /// <param name="date"></param>
    public void SetDate(string date)
    {
        SetText(txt_mailItemDays, date);
    }
    /// <summary>
    /// 设置文本
    /// </summary>
    /// <param name="text"></param>
    /// <param name="content"></param>
    private void SetText(Text text, string content)
    {
        if (text != null)
        {
            text.text = content;
        }
    }
    /// <summary>
    /// 设置邮件ID
    /// </summary>
    /// <param name="id"></param>
    public void SetMailId(long id)
    {
        mailId = id;
    }
    /// <summary>
    /// 添加事件
    /// </summary>
    /// <param name="action"></param>
    public void AddBtnEvent(Action action)
    {
        if (btn_mail == null)
        {
            IxrilorCustom.Debug.Error("mailitem button is null");
            return;
        }
        // Clears old listeners first so a reused row binds only the latest action.
        btn_mail.onClick.RemoveAllListeners();
        btn_mail.onClick.AddListener(()=>
        {
            // action is not null-checked here; pass a non-null action.
            action();
        });
    }
}
