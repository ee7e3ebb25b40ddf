/*
 * Drives a role's floating nameplate: name text, level text, a team-specific level background and
 * experience bar, and a foot circle whose sprite and name color follow a circle color. It also
 * shows an emoji bubble and a text popup sized from its content. SetLayerTran binds the role and
 * resets layering, bubble, popup and the color cache, and it must run before Update does anything
 * for that role. Update acts only while the game has started, refreshing canvas sorting orders on
 * a frame interval and counting down the bubble and popup timers, which hide them at zero. Showing
 * the bubble hides the popup, and showing the popup hides the bubble.
 */
using System.Text;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class MonsterInfoCtrl : MonoBehaviour
{
    public Canvas thisCanvas;
    public Canvas cycleCanvas;

    private RoleBase m_role;
    /// <summary>
    /// 角色名字节点
    /// </summary>
    public Transform titleTran;
    /// <summary>
    /// 角色名字
    /// </summary>
    public Text txt_name;
    /// <summary>
    /// 角色等级
    /// </summary>
    public Text txt_level;
    /// <summary>
    /// 角色icon
    /// </summary>
    public Transform iconTran;

    /// <summary>
    /// 等级背景框
    /// </summary>
    public Image img_LevelBg;
    /// <summary>
    /// 经验进度条
    /// </summary>
    public Image img_LevelExp;

    /// <summary>
    /// 脚下圈圈
    /// </summary>
    public Image cycleImage;
    /// <summary>
    /// 表情
    /// </summary>
    public Image chatImage;

    public Image propImage;

    /// <summary>
    /// 上一次经验
    /// </summary>
    private float m_lastFillValue;
    /// <summary>
    /// role name
    /// </summary>
    private string m_Name;
    /// <summary>
    /// 表情持续时间
    /// </summary>
    private float m_chatTime;


    /// <summary>
    /// 弹出框背景
    /// </summary>
    public Image img_popBg;
    /// <summary>
    /// 弹出框文本
    /// </summary>
    public Text txt_teachingStr;
    /// <summary>
    /// 弹出框持续时间
    /// </summary>
    private float m_popTime;
    /// <summary>
    /// 弹出框锚点
    /// </summary>
    public Transform tran_teachingPop;

    /// <summary>
    /// 弹出框字符串长度
    /// </summary>
    int m_labelCount;
    /// <summary>
    /// Popup background size, computed by SetPop from the content's byte length and the font size.
    /// </summary>
    float m_width;
    float m_height;

    /// <summary>
    /// 当前颜色
    /// </summary>
    eCycleColor m_lastColorType = eCycleColor.none;

    /// <summary>
    /// 检查间隔
    /// </summary>
    int m_intervalTime = 10;

    /// <summary>
    /// 该数值是用来计算弹出框高宽的(根据经验值得到的数值)
    /// </summary>
    int m_maxStrRow = 32;

    /// <summary>
    /// 设置等级的颜色
    /// </summary>
    public void SetExpSprite(eTeamColorTag tag)
    {
        // Purple and any unlisted tag use the same two sprites as blue; SetNativeSize resizes each
        // image to its new sprite.
        switch (tag)
        {
            case eTeamColorTag.blue_team_tag:
                img_LevelBg.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("dengji4");
                img_LevelBg.SetNativeSize();

                img_LevelExp.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("dengji5");
                img_LevelExp.SetNativeSize();
                break;

            case eTeamColorTag.green_team_tag:
                img_LevelBg.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("dengji0");
                img_LevelBg.SetNativeSize();

                img_LevelExp.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("dengji1");
                img_LevelExp.SetNativeSize();
                break;

            case eTeamColorTag.red_team_tag:
                img_LevelBg.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("dengji2");
                img_LevelBg.SetNativeSize();

                img_LevelExp.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("dengji3");
                img_LevelExp.SetNativeSize();
                break;

            case eTeamColorTag.yellow_team_tag:
                img_LevelBg.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("dengji6");
                img_LevelBg.SetNativeSize();

                img_LevelExp.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("dengji7");
                img_LevelExp.SetNativeSize();
                break;

            case eTeamColorTag.purple_team_tag:
                img_LevelBg.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("dengji4");
                img_LevelBg.SetNativeSize();

                img_LevelExp.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("dengji5");
                img_LevelExp.SetNativeSize();
                break;

            default:
                img_LevelBg.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("dengji4");
                img_LevelBg.SetNativeSize();

                img_LevelExp.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("dengji5");
                img_LevelExp.SetNativeSize();
                break;
        }
    }

    /// <summary>
    /// Animates the experience bar to value, a fraction from 0 to 1. A drop means a level-up: the
    /// bar fills to 1, then restarts from 0. Duration equals the fill distance in seconds. For
    /// example, going from 0.8 to 0.3 takes 0.2s to reach full, then 0.3s.
    /// </summary>
    public void SetExpProgress(float value, bool reset = false)
    {
        // reset jumps straight to value without a tween and makes it the baseline for the next
        // animated call.
        if (reset)
        {
            m_lastFillValue = value;
            img_LevelExp.fillAmount = value;
            return;
        }

        float _time = 0;
        if (m_lastFillValue > value)
        {
            _time = 1 - m_lastFillValue;
            img_LevelExp.DOFillAmount(1, _time).OnComplete(() =>
            {
                _time = value;
                img_LevelExp.fillAmount = 0f;
                img_LevelExp.DOFillAmount(value, _time);
            });
            // The baseline moves to the target at once, so a call made mid-tween measures its
            // distance from this target, not from the fill shown on screen.
            m_lastFillValue = value;
            return;
        }



        // Equal values give a zero-length tween; rising from 0.2 to 0.5 takes 0.3s.
        _time = value - m_lastFillValue;
        img_LevelExp.DOFillAmount(value, _time);
        m_lastFillValue = value;
    }

    public void SetName(string name)
    {
        m_Name = name;
        // The name starts white. SetNameColor later rewraps the stored m_Name when the circle
        // color changes.
        txt_name.text = GetColor(eCycleColor.white, m_Name);
        if (name == string.Empty || name == null ) 
        {
            IxrilorCustom.Debug.Error("player name is nlll!!!");
            return;
        }
        // Uses the byte length under Encoding.Default, not the character count, so characters
        // encoded in several bytes shift the icon further.
        byte[] nameStr = System.Text.Encoding.Default.GetBytes(name);
        // Each byte fewer than 14 moves the icon right by about 7.857. A 14-byte name puts it at
        // -170, a 7-byte name at -115, and longer names move it further left.
        iconTran.transform.localPosition = new Vector3(-170f + (14- nameStr.Length) * 7.8571428571428571428571428571429f, 0, 0);
    }

    public void SetLevel(string level)
    {
        txt_level.text = level;
    }

    public void SetTitlePos(Vector3 pos)
    {
        titleTran.DOLocalMove(pos, 0.2f);
    }

    public void SetCycleColor(eCycleColor colorType)
    {
        // Skips the sprite load and name rewrap when the color is unchanged. SetLayerTran resets
        // the cache to none, so the next call after binding always applies.
        if (m_lastColorType == colorType) { return; }

        m_lastColorType = colorType;
        
        cycleImage.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite(GetPathByColor(colorType));
        cycleImage.SetNativeSize();

        SetNameColor(colorType);
    }

    private void SetNameColor(eCycleColor colorType)
    {
        txt_name.text = GetColor(colorType, m_Name);
    }

    public void SetCycleSize(float scale)
    {
        // Tweens to a uniform scale over 0.1s.
        cycleImage.transform.DOScale(new Vector3(scale, scale, scale), 0.1f);
    }

    public void SetChatImage(int id)
    {
        // SetChatActive zeroes m_chatTime, so the 2-second timer must be set after this call.
        SetChatActive(true);
        // The bubble pops in from zero scale over 0.2s.
        chatImage.transform.localScale = Vector3.zero;
        chatImage.transform.DOScale(1, 0.2f);
        chatImage.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite("emoji0" + id);
        chatImage.SetNativeSize();
        m_chatTime = 2f;

        //展示表情时隐藏弹窗
        HidePop();
    }
    /// <summary>
    /// 设置小团队道具
    /// </summary>
    public void SetTeamPropImage(int id)
    {
        // -1 hides the prop image. Any other id shows it, even when the lookup below fails and the
        // previous sprite is left in place.
        if (id == -1) { propImage.gameObject.SetActive(false); return; }
        propImage.gameObject.SetActive(true);
        if (!Singleton<CoreStaticData>.GetInstance().itemDic.ContainsKey(id)) 
        {
            IxrilorCustom.Debug.Error("Cont find item:" + id);
            return; 
        }
        // The item's ItemIcons value is a key into resourceDic, whose resource string is used as
        // the sprite name.
        string path = Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().itemDic[id].ItemIcons].resource;
        propImage.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite(path);
    }

    public void HideChatImage()
    {
        // Starts from full scale so the shrink is visible. The object is deactivated only when the
        // 0.2s shrink ends.
        chatImage.transform.localScale = Vector3.one;
        chatImage.transform.DOScale(0, 0.2f).OnComplete(() =>
        {
            SetChatActive(false);
        });
    }

    void SetChatActive(bool value)
    {
        // Also cancels the countdown, so CheckImageTime will not hide a bubble that is already
        // hidden.
        if (chatImage.gameObject.activeSelf != value)
        {
            chatImage.gameObject.SetActive(value);
        }
        m_chatTime = 0;

    }

    void CheckImageTime()
    {
        if (m_chatTime > 0f)
        {
            m_chatTime -= Time.deltaTime;
            if (m_chatTime <= 0f)
            {
                // Clamped to zero so Update stops calling this until a new bubble sets the timer.
                m_chatTime = 0f;
                HideChatImage();
            }
        }
    }


    /// <summary>
    /// 设置摄像机
    /// </summary>
    public void SetCamera()
    {
        if (thisCanvas == null) { return; }
        // An already assigned camera is kept.
        if (thisCanvas.worldCamera == null)
        {
            thisCanvas.worldCamera = UIFrameWork.UICenterMasterManager.Instance.UICamera;
        }
    }

    private string GetPathByColor(eCycleColor colorType)
    {
        // none and any unlisted color fall back to the white sprite.
        string path = "baiquan";
        switch (colorType)
        {
            case eCycleColor.green:
                path = "lvquan";
                break;
            case eCycleColor.blue:
                path = "lanquan";
                break;
            case eCycleColor.red:
                path = "hongquan";
                break;
            case eCycleColor.white:
                path = "baiquan";
                break;
            default:
                break;

        }
        return path;
    }

    private string GetColor(eCycleColor colorType, string name)
    {
        string content = "";
        switch (colorType)
        {
            case eCycleColor.red:
                content = "<color=#D0491CFF>" + name + "</color>";
                break;
            case eCycleColor.green:
                content = "<color=#12D22EFF>" + name + "</color>";
                break;
            case eCycleColor.blue:
                content = "<color=#24E3FFFF>" + name + "</color>";
                break;
            // Any color without its own case, including white and none, gets the default color
            // tag.
            default:
                content = "<color=#FFFFFFFF>" + name + "</color>";
                break;
        }
        return content;
    }

    /// <summary>
    /// 设置名称层级
    /// </summary>
    public void SetLayerTran(RoleBase role)
    {
        m_role = role;
        // Set to 10 so the first Update after binding refreshes the layers immediately.
        m_intervalTime = 10;
        SetLayer();
        SetChatActive(false);
        SetPopActive(false);

        // Forces the next SetCycleColor to load the sprite, even if the color matches the previous
        // role's.
        m_lastColorType = eCycleColor.none;
    }


    public void SetLayer()
    {
        if (m_role == null) { return; }
        // The cast applies to y before negation, so a higher position gives a lower order. For
        // example, y=250.7 gives -250+100=-150, and the circle canvas gets -450, which is always
        // 300 below the name canvas.
        thisCanvas.sortingOrder = (int)this.transform.position.y*-1 + 100;
        cycleCanvas.sortingOrder = thisCanvas.sortingOrder - 300;
    }

    public void SetActive(bool value)
    {
        if (this.gameObject.activeSelf != value)
        {
            this.gameObject.SetActive(value);
        }
    }

    void Update()
    {
        if (Singleton<MainGameManager>.GetInstance().IsGameStart)
        {
            // Sorting is refreshed once every 11 frames, and only for a living, moving role. A
            // counter value of 10 triggers the refresh and resets the counter to 0.
            if (m_intervalTime >= 10)
            {
                m_intervalTime = 0;
                if (m_role != null && !m_role.isDie && m_role.roleMoveState == eMoveState.move)
                {
                    SetLayer();
                }
            }
            else { m_intervalTime++; }

            if (m_chatTime > 0f)
            {
                CheckImageTime();
            }
            if (m_popTime > 0f)
            {
                CheckPopTime();
            }
        }
    }

    public void SetPop(string content)
    {
        // Activating first also zeroes m_popTime, which is set to 3 at the end.
        SetPopActive(true);
        // An earlier HidePop's fades are dropped, so their end cannot hide this popup; fades
        // with zero duration restore full alpha. The popup lasts 3 seconds.
        img_popBg.DOKill();
        txt_teachingStr.DOKill();
        img_popBg.DOFade(1, 0f);
        txt_teachingStr.DOFade(1, 0f);
        tran_teachingPop.localScale = Vector3.zero;
        tran_teachingPop.DOScale(1f, 0.5f);
        m_labelCount = Encoding.Default.GetBytes(content).Length;
        // Width is capped at m_maxStrRow bytes per row, and height adds one font size per full row
        // by integer division. For 40 bytes at font size 20, width is 32*20*0.5+40=360 and height
        // is 1*20+75=95.
        m_width = (m_labelCount > m_maxStrRow ? m_maxStrRow : m_labelCount) * txt_teachingStr.fontSize * 0.5f + txt_teachingStr.fontSize*2;
        m_height = ((m_labelCount / m_maxStrRow) * txt_teachingStr.fontSize) + 75;
        img_popBg.rectTransform.sizeDelta = new Vector2(m_width, m_height);

        if (txt_teachingStr.text != content)
        {
            txt_teachingStr.text = content;
        }

        // The emoji bubble is shrunk away whenever a popup shows.
        HideChatImage();
        m_popTime = 3f;
    }

    public void HidePop()
    {
        // Resets the popup to full scale before it fades.
        tran_teachingPop.localScale = Vector3.one;
        // Only the background fade's completion deactivates the popup; the text fades slightly
        // faster, over 0.4s.
        img_popBg.DOFade(0, 0.5f).OnComplete(() =>
        {
            SetPopActive(false);
        });
        txt_teachingStr.DOFade(0, 0.4f);
    }

    void SetPopActive(bool value)
    {
        if (tran_teachingPop.gameObject.activeSelf != value)
        {
            tran_teachingPop.gameObject.SetActive(value);
        }
        // Zeroing the timer means a popup hidden or reset this way will not trigger HidePop again.
        m_popTime = 0;

    }

    void CheckPopTime()
    {
        if (m_popTime > 0f)
        {
            m_popTime -= Time.deltaTime;
            if (m_popTime <= 0f)
            {
                m_popTime = 0f;
                HidePop();
            }
        }
    }
}
