/*
 * Scrolls marquee notices across the window one at a time, queueing any that arrive while one is
 * moving. RollNotice either queues the message in m_NoticeList or, when idle, sets the text, sizes
 * the rect from the message's byte count and starts the scroll. DoAnchorPosX slides the text left
 * each frame, then CompleteRoll plays the queue head and RemoveNoticeListByIndex drops it. The
 * window hides when a scroll ends with nothing queued; isRolling is the shared flag that decides
 * queue or play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UIFrameWork;
using UnityEngine.UI;


/// <summary>
/// 跑马灯提示
/// </summary>
public class UINotice : UIBaseWindow {

    public Text txt_describe;

    private const int noticeWidth = 870;
    public RectTransform rect_notice;

    private List<NoticeInfo> m_NoticeList = new List<NoticeInfo>();

    //字符串像素长度
    public float textWidth;

    protected override void SetWindowId()
    {
        ID = WindowID.WindowID_Notice;
    }

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        InitWindowCoreData();
        txt_describe = GameUtility.FindDeepChild<Text>(gameObject, "txt_describe");
        rect_notice = GameUtility.FindDeepChild<RectTransform>(gameObject, "txt_describe");
    }

    //初始化窗口数据
    protected override void InitWindowCoreData()
    {
        base.InitWindowCoreData();
        windowData.windowType = UIWindowType.PopUp;
    }


    /// <summary>
    /// 每次显示窗口的时候,会调用的方法
    /// </summary>
    /// <param name="contextData"></param>
    public override void ShowWindow(BaseWindowContextData contextData)
    {
        base.ShowWindow(contextData);
        Init();
    }

	public void Init()
    {

        // Puts the text back at the anchor with a left-middle pivot, so the scroll's start x of 0
        // places the text's left edge there.
        rect_notice.anchoredPosition3D = Vector3.zero;
        rect_notice.pivot = new Vector2(0, 0.5f);
    }

    private bool isRolling;
    /// <summary>
    /// 滚动提示
    /// </summary>
    /// <param name="message"></param>
    /// <param name="runNum"></param>
    public void RollNotice(string message,int runNum = 1)
    {
        if (isRolling)
        {
            m_NoticeList.Add(new NoticeInfo()
            {
                Message = message,
                Num = runNum,
                Duration = ((System.Text.Encoding.Default.GetBytes(message).Length + noticeWidth / txt_describe.fontSize * 2 ) * 0.15f) 
            });
            
            return;
        }
        Init();
        isRolling = true;
        txt_describe.text = message;
        // Integer math then halving: fontSize 30 and 20 bytes gives 300. The byte count comes from
        // Encoding.Default, so it depends on that encoding.
        textWidth = txt_describe.fontSize * System.Text.Encoding.Default.GetBytes(message).Length/2;
        SetTextWidth(textWidth);
        // Division runs before the multiply, in integers: fontSize 30 and 20 bytes gives (20 + 870
        // / 30 * 2) * 0.15 = (20 + 58) * 0.15 = 11.7 seconds.
        RollAnimation((System.Text.Encoding.Default.GetBytes(message).Length + noticeWidth / txt_describe.fontSize * 2) * 0.15f);
    }

    /// <summary>
    /// 执行滚动动画
    /// </summary>
    public void RollAnimation(float duration)
    {
        // The coroutine runs on AppInit.instance, not on this window; without it the text jumps to
        // the end position and completion runs at once.
        if (AppInit.instance != null)
        {
            AppInit.instance.StartCoroutine(DoAnchorPosX(duration));
        }
        else
        {
            rect_notice.anchoredPosition3D = new Vector3(-textWidth - noticeWidth, 0, 0);
            CompleteRoll();
            RemoveNoticeListByIndex(0);
        }
    }


    private IEnumerator DoAnchorPosX(float duration)
    {
        float _currTime = 0;
        // Unscaled time keeps the scroll moving when Time.timeScale is 0. x goes from 0 to
        // -(textWidth + 870), e.g. -1170 for a 300-wide text.
        while (_currTime < duration)
        {
            _currTime += Time.unscaledDeltaTime;
            rect_notice.anchoredPosition3D = new Vector3(Mathf.Lerp(0,-textWidth-noticeWidth,_currTime/duration),0,0);
            yield return 0;
        }
        yield return 0;
        rect_notice.anchoredPosition3D = new Vector3(-textWidth - noticeWidth, 0, 0);
        CompleteRoll();
        RemoveNoticeListByIndex(0);
    }

    /// <summary>
    /// 完成一次滚动
    /// </summary>
    private void CompleteRoll()
    {
        // isRolling must be cleared before RollNotice is called, or the queue head would be queued
        // again instead of played; RollNotice recomputes its duration.
        isRolling = false;
        if (m_NoticeList.Count > 0)
        {
            NoticeInfo _noticeInfo = m_NoticeList[0];
            RollNotice(_noticeInfo.Message, 1);
        }
        else
        {
            UICenterMasterManager.Instance.HideWindow(this.ID);
        }
    }

    /// <summary>
    /// 通过索引移除单条数据
    /// </summary>
    /// <param name="_index"></param>
    private void RemoveNoticeListByIndex(int _index)
    {
        if (m_NoticeList.Count > _index)
        {
            m_NoticeList.RemoveAt(_index);
        }
    }

    /// <summary>
    /// 设置文字宽度
    /// </summary>
    /// <param name="width"></param>
    public void SetTextWidth(float width)
    {
        rect_notice.sizeDelta = new Vector2(width, 60);
    }
}
