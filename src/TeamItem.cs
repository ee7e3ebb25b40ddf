/*
 * Displays one team's entry in a team ranking: the caller pushes color sprites, a fill ratio, a
 * score and a rank through setters, each of which skips a field not assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamItem : MonoBehaviour
{
    public RectTransform Rect_View;
    public Image img_medal; //奖牌图标
    public Image img_teamColorBg;   //阵营颜色背景
    public Image img_teamColor; //阵营颜色
    public Text txt_Score;  //总分
    public Text txt_rank;   //名次

    /// <summary>
    /// img_teamColor also works as a bar: Unity clamps fillAmount to 0 through 1, and it only crops
    /// visibly when the Image type is Filled, so a ratio of 0.25 shows a quarter.
    /// </summary>
    public void SetFillValue(float value)
    {
        if (img_teamColor != null)
        {
            img_teamColor.fillAmount = value;
        }
    }
    public void SetMedal(Sprite spr)
    {
        if (img_medal != null)
        {
            img_medal.sprite = spr;
        }
    }
    public void SetBG(Sprite spr)
    {
        if (img_teamColorBg != null)
        {
            img_teamColorBg.sprite = spr;
        }
    }
    public void SetColor(Sprite spr)
    {
        if (img_teamColor != null)
        {
            img_teamColor.sprite = spr;
        }
    }
    public void SetScore(int value)
    {
        if (txt_Score != null)
        {
            txt_Score.text = value.ToString();
        }
    }
    public void SetRank(int value)
    {
        if (txt_rank != null)
        {
            txt_rank.text = value.ToString();
        }
    }
}
