/*
 * Fills one row of a settlement list: callers pass ready-made strings to each Set method, which
 * writes them to the matching Text or Image and quietly skips any field left unassigned.
 * GetTopThreeBg picks a background sprite by placing, which a caller can pass on to SetBg.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleSettlementItem : MonoBehaviour
{
    public Image medal;
    public Image img_bg;
    public Text rank;
    public Text pointMax;
    public Text nickNmae;
    public Text killEnemy;
    public Text killStreak;
    public Text killedEnemy;
    public Text currPoint;

    public void SetRank(string str)
    {
        if (rank != null)
        {
            rank.text = str;
        }
    }
    public void SetPointMax(string str)
    {
        if (pointMax != null)
        {
            pointMax.text = str;
        }
    }
    public void SetNickName(string str)
    {
        if (nickNmae != null)
        {
            nickNmae.text = str;
        }
    }
    public void SetKillEnemy(string str)
    {
        if (killEnemy != null)
        {
            killEnemy.text = str;
        }
    }
    public void SetKilledEnemy(string str)
    {
        if (killedEnemy != null)
        {
            killedEnemy.text = str;
        }
    }
    public void SetKillStreak(string str)
    {
        if (killStreak != null)
        {
            killStreak.text = str;
        }
    }
    public void SetCurrPoint(string str)
    {
        if (currPoint != null)
        {
            currPoint.text = str;
        }
    }
    public void SetBg(Sprite spr)
    {
        if (img_bg != null)
        {
            img_bg.sprite = spr;
        }
    }
    /// <summary>
    /// Unlike the other setters, this also activates the medal object, so a row shows its medal
    /// only after this call; nothing in this class hides it again.
    /// </summary>
    public void SetMedal(Sprite spr)
    {
        if (medal.gameObject != null)
        {
            medal.gameObject.SetActive(true);
            medal.sprite = spr;
        }
    }
    /// <summary>
    /// Builds the sprite name from the placing: index 1, 2 or 3 gives tiaopm1, tiaopm2 or tiaopm3,
    /// and any other index, such as 0 or 7, keeps the tiaopm3 loaded first.
    /// </summary>
    public Sprite GetTopThreeBg(int index)
    {
        Sprite resultSprite = Singleton<ResourcesManager>.GetInstance().GetSprite("tiaopm3");;
        switch(index)
        {
            case 1:
                resultSprite = Singleton<ResourcesManager>.GetInstance().GetSprite("tiaopm" + index + "");
                break;
            case 2:
                resultSprite = Singleton<ResourcesManager>.GetInstance().GetSprite("tiaopm" + index + "");
                break;
            case 3:
                resultSprite = Singleton<ResourcesManager>.GetInstance().GetSprite("tiaopm" + index + "");
                break;
        }
        return resultSprite;
    }
}
