/*
 * Fills one entry of a ranking list: text setters for placing, name, id and score, a medal for the
 * top three, alternating row backgrounds, a grade icon with up to three level images, and either a
 * row of bone icons or a star count. SetBoneAct and SetStarsNum switch between those last two
 * displays, so whichever runs last wins. Visibility changes go through ObjSetActive, which toggles
 * only when the state changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRankItem : MonoBehaviour
{
    public Text txt_rank;//排名
    public Text txt_name;//名字
    public Text txt_id;//玩家ID
    public Text txt_score;//总分数
    public Image img_medal;//奖牌图标
    public Image img_faceIcon;//头像图标
    public Image img_bg;//背景

    public Image img_gradeIcon;//军衔图标

    public RectTransform img_level_1;
    public RectTransform img_level_2;
    public RectTransform img_level_3;

    public Transform[] boneParent;//可能会有很多个骨头图标，
    public Transform starsParent;
    public Transform starsNumParent;
    public Text txt_rankStars;//级星分数总数

    public void SetRank(string str)
    {
        if (txt_rank != null)
        {
            txt_rank.text = str;
        }
    }
    public void SetName(string str)
    {
        if (txt_name != null)
        {
            txt_name.text = str;
        }
    }
    public void SetID(string str)
    {
        if (txt_id != null)
        {
            txt_id.text = str;
        }
    }
    public void SetScore(string str)
    {
        if (txt_score != null)
        {
            txt_score.text = str;
        }
    }
    /// <summary>
    /// rank is zero-based here: ranks 0, 1 and 2 show the medal that GetMedalByRank returns for
    /// places 1, 2 and 3, while rank 3 and above hide the medal object.
    /// </summary>
    public void SetMedal(int rank)
    {
        if (img_medal != null)
        {
            if (rank < 3)
            {
                img_medal.gameObject.SetActive(true);
                img_medal.sprite = Singleton<UIArithmeticManager>.GetInstance().GetMedalByRank(rank + 1);
            }
            else
            {
                img_medal.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Alternates backgrounds by parity: indexes 0, 2 and 4 use paiming1, and 1, 3 and 5 use
    /// paiming2; a negative odd index leaves a remainder of -1, not 0, so it also lands on
    /// paiming2.
    /// </summary>
    public void SetBg(int index)
    {
        if (index % 2 == 0)
        {
            SetBgSprite(Singleton<ResourcesManager>.GetInstance().GetSprite("paiming1"));
        }
        else
        {
            SetBgSprite(Singleton<ResourcesManager>.GetInstance().GetSprite("paiming2"));
        }
    }
    public void SetBgSprite(Sprite spr)
    {
        if (img_bg != null)
        {
            img_bg.sprite = spr;
        }
    }
    public void SetFaceIcon(int skinId)
    {
        if (img_faceIcon != null)
        {
        }
    }
    
    public void SetGradeIcon(Sprite spr)//军衔图标太多种类，单个物体在脚本中更换会更快
    {
        if (img_gradeIcon != null)
        {
            img_gradeIcon.sprite = spr;
        }
    }
    /// <summary>
    /// Switches to the bone display and shows the first num entries of boneParent: with 5 entries
    /// and num 2, entries 0 and 1 show and entries 2 to 4 hide; num 0 or below hides them all.
    /// </summary>
    public void SetBoneAct(int num)//骨头特效
    {
        starsParent.gameObject.SetActive(true);
        starsNumParent.gameObject.SetActive(false);

        if (boneParent != null)
        {
            for(int i = 0;i < boneParent.Length; i++)
            {
                if (num > i)
                {
                    ObjSetActive(boneParent[i].gameObject, true);
                }
                else
                {
                    ObjSetActive(boneParent[i].gameObject, false);
                }
            }
        }
    }
    /// <summary>
    /// Counterpart to SetBoneAct: hides the bone row and shows the count as text, so num 7 gives X
    /// 7.
    /// </summary>
    public void SetStarsNum(int num)
    {
        starsParent.gameObject.SetActive(false);
        starsNumParent.gameObject.SetActive(true);
        txt_rankStars.text = "X " + num;
    }
    /// <summary>
    /// Levels are cumulative: 2 shows the first two images, 3 shows all three, and any value
    /// outside 1 to 3, including 0, hides them all.
    /// </summary>
    public void SetGradeLevel(int num)
    {
        if (num == 1)
        {
            ObjSetActive(img_level_1.gameObject, true);
            ObjSetActive(img_level_2.gameObject, false);
            ObjSetActive(img_level_3.gameObject, false);
        }
        else if (num == 2)
        {
            ObjSetActive(img_level_1.gameObject, true);
            ObjSetActive(img_level_2.gameObject, true);
            ObjSetActive(img_level_3.gameObject, false);
        }
        else if (num == 3)
        {
            ObjSetActive(img_level_1.gameObject, true);
            ObjSetActive(img_level_2.gameObject, true);
            ObjSetActive(img_level_3.gameObject, true);
        }
        else
        {
            ObjSetActive(img_level_1.gameObject, false);
            ObjSetActive(img_level_2.gameObject, false);
            ObjSetActive(img_level_3.gameObject, false);
        }
    }
    private void ObjSetActive(GameObject obj, bool value)
    {
        if (obj.activeSelf != value)
        {
            obj.SetActive(value);
        }
        else
        {
            return;
        }
    }
}
