using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 战队节点
/// </summary>
public class MainGameTeamItem : MonoBehaviour {

    /// <summary>
    /// 战队节点
    /// </summary>
    public RectTransform Rect_View;
    /// <summary>
    /// 战队奖牌
    /// </summary>
    public Image img_medal;
    /// <summary>
    /// 战队背景
    /// </summary>
    public Image img_teamColorBg;
    /// <summary>
    /// 战队颜色图片渐变(旁边有颜色的框)
    /// </summary>
    public Image img_teamColor;
    /// <summary>
    /// 战队分数
    /// </summary>
    public Text txt_Score;
    /// <summary>
    /// 战队排名
    /// </summary>
    public Text txt_rank;
    /// <summary>
    /// 设置填充值
    /// </summary>
    /// <param name="value"></param>
    public void SetFillValue(float value)
    {
        // Each setter writes only on change. The text setters compare formatted strings, e.g. 120
        // against "120".
        if (img_teamColor != null && img_teamColor.fillAmount != value)
        {
            // fillAmount is the Image fill fraction, in the range 0..1.
            img_teamColor.fillAmount = value;
        }
    }
    /// <summary>
    /// 设置设置奖牌
    /// </summary>
    /// <param name="spr"></param>
    public void SetMedal(Sprite spr)
    {
        if (img_medal != null && img_medal.sprite != spr)
        {
            img_medal.sprite = spr;
            // The medal is activated only when a different sprite arrives; passing the same sprite
            // leaves its active state as is, and nothing here hides it.
            img_medal.gameObject.SetActive(true);
        }
    }
     /// <summary>
    /// 设置战队背景
    /// </summary>
    /// <param name="spr"></param>
    public void SetBG(Sprite spr) 
    {
        if (img_teamColorBg != null && img_teamColorBg.sprite != spr)
        {
            img_teamColorBg.sprite = spr;
        }
    }
    /// <summary>
    /// 设置战队背景颜色图标
    /// </summary>
    /// <param name="spr"></param>
    public void SetColor(Sprite spr)
    {
        if (img_teamColor != null && img_teamColor.sprite != spr)
        {
            img_teamColor.sprite = spr;
        }
    }
    /// <summary>
    /// 设置排行分数
    /// </summary>
    /// <param name="value"></param>
    public void SetScore(int value)
    {
        if (txt_Score != null && txt_Score.text != value.ToString())
        {
            txt_Score.text = value.ToString();
        }
    }
    /// <summary>
    /// 设置排名
    /// </summary>
    /// <param name="value"></param>
    public void SetRank(int value)
    {
        if(txt_rank != null && txt_rank.text != value.ToString())
        {
            txt_rank.text = value.ToString();
        }
    }
}
