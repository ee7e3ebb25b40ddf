/*
 * Drives one row of a team settlement table, which serves either as a team header or as a player
 * line. The caller shows the wanted half with SetTitleParent and SetInfoParent, sizes the
 * background with SetBgRectTransform, then fills texts and sprites through setters that skip
 * unassigned fields. The Get methods map a team placing or color tag to a sprite or to text looked
 * up by id, which the caller then hands back to SetTeamMedalSprite, SetBgSprite or SetTeamRank.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A settlement row that is either a team title row or a player info row; titleParent and
/// infoParent pick which half is shown, and SetBgRectTransform sizes the background to match.
/// </summary>
public class TeamSettlementItem : MonoBehaviour 
{
    public Transform titleParent;
    public Transform infoParent;
    public RectTransform rect_Bg;

    public GameObject obj_DWNO1;//本局最佳

    public Image bg;
    public Text rank;
    public Text nickNmae;
    public Text killEnemy;
    public Text conKillEnemy;
    public Text killedEnemy;
    public Text pointMax;
    public Text currPoint;
    public Image medal;

    public Image team_Medal;
    public Text team_Rank;
    public Text team_Score;

    /// <summary>
    /// Toggles obj_DWNO1 only when the state changes and ignores the call when the field is
    /// unassigned, so it can be called for every row on each refresh.
    /// </summary>
    public void SetDWNO1(bool value)
    {
        if (obj_DWNO1 != null && obj_DWNO1.activeSelf != value)
        {
            obj_DWNO1.SetActive(value);
        }
    }

    /// <summary>
    /// The title and info halves are switched independently: a header row calls
    /// SetTitleParent(true) and SetInfoParent(false), a player row the reverse, otherwise both
    /// halves can stay visible.
    /// </summary>
    public void SetTitleParent(bool value)
    {
        if (titleParent != null && titleParent.gameObject.activeSelf != value)
        {
            titleParent.gameObject.SetActive(value);
        }
    }
    public void SetInfoParent(bool value)
    {
        if (infoParent != null && infoParent.gameObject.activeSelf != value)
        {
            infoParent.gameObject.SetActive(value);
        }
    }
    /// <summary>
    /// Takes finished text, such as the string GetTeamRank returns.
    /// </summary>
    public void SetTeamRank(string str)
    {
        if (team_Rank != null)
        {
            team_Rank.text = str;
        }
    }
    public void SetTeamScore(string str)
    {
        if (team_Score != null)
        {
            team_Score.text = str;
        }
    }
    /// <summary>
    /// Takes a sprite such as the one GetTeamMedalSprite returns; team_Medal is never hidden here,
    /// unlike medal in SetMedal.
    /// </summary>
    public void SetTeamMedalSprite(Sprite spr)
    {
        if (team_Medal != null)
        {
            team_Medal.sprite = spr;
        }
    }
    /// <summary>
    /// Starts from bei1 as the fallback, then picks bei1 to bei4 for first to fourth; any other
    /// rank value keeps bei1.
    /// </summary>
    public Sprite GetTeamMedalSprite(eTeamSettlementRank type)
    {
        Sprite resultSprite = Singleton<ResourcesManager>.GetInstance().GetSprite("bei" + 1 + "");
        switch(type)
        {
            case eTeamSettlementRank.first:
                resultSprite = Singleton<ResourcesManager>.GetInstance().GetSprite("bei" + 1 + "");
                break;
            case eTeamSettlementRank.second:
                resultSprite = Singleton<ResourcesManager>.GetInstance().GetSprite("bei" + 2 + "");
                break;
            case  eTeamSettlementRank.third:
                resultSprite = Singleton<ResourcesManager>.GetInstance().GetSprite("bei" + 3 + "");
                break;
            case eTeamSettlementRank.fourth:
                resultSprite = Singleton<ResourcesManager>.GetInstance().GetSprite("bei" + 4 + "");
                break;
        }
        return resultSprite;
    }
    /// <summary>
    /// Maps placing to text ids 1306, 1307 and 1308 from CoreStaticData; third and fourth both
    /// return text 1308, and any other value falls back to 1306.
    /// </summary>
    public string GetTeamRank(eTeamSettlementRank type)
    {
        string resultStr = Singleton<CoreStaticData>.GetInstance().GetText(1306);
        switch (type)
        {
            case eTeamSettlementRank.first:
                resultStr = Singleton<CoreStaticData>.GetInstance().GetText(1306);
                break;
            case eTeamSettlementRank.second:
                resultStr = Singleton<CoreStaticData>.GetInstance().GetText(1307);
                break;
            case eTeamSettlementRank.third:
                resultStr = Singleton<CoreStaticData>.GetInstance().GetText(1308);
                break;
            case eTeamSettlementRank.fourth:
                resultStr = Singleton<CoreStaticData>.GetInstance().GetText(1308);
                break;
        }
        return resultStr;
    }

    public void SetRank(string str)
    {
        if (rank != null)
        {
            rank.text = str;
        }
    }
    /// <summary>
    /// Shows or hides the medal; only toggles when the state differs.
    /// </summary>
    public void SetMedal(bool value)
    {
        if (medal != null && medal.gameObject.activeSelf != value)
        {
            medal.gameObject.SetActive(value);
        }
    }
    public void SetName(string str)
    {
        if (nickNmae != null)
        {
            nickNmae.text = str;
        }
    }
    public void SetKill(string str)
    {
        if (killEnemy != null)
        {
            killEnemy.text = str;
        }
    }
    public void SetKilled(string str)
    {
        if (killedEnemy != null)
        {
            killedEnemy.text = str;
        }
    }
    public void SetConKill(string str)
    {
        if (conKillEnemy != null)
        {
            conKillEnemy.text = str;
        }
    }
    public void SetPointMax(string strs)
    {
        if (pointMax != null)
        {
            pointMax.text = strs;
        }
    }
    public void SetCurrPoint(string strs)
    {
        if (currPoint != null)
        {
            currPoint.text = strs;
        }
    }
    /// <summary>
    /// Writes to the same currPoint label as SetCurrPoint, so whichever of the two runs last
    /// decides what the row shows.
    /// </summary>
    public void SetScore(string strs)
    {
        if (currPoint != null)
        {
            currPoint.text = strs;
        }
    }
    /// <summary>
    /// Takes a sprite such as the one GetTeamTitleBgSprite or GetTeamBgSprite returns.
    /// </summary>
    public void SetBgSprite(Sprite spr)
    {
        if (bg != null)
        {
            bg.sprite = spr;
        }
    }
    /// <summary>
    /// Player rows get a 1354 by 58 background and header rows a wider, taller 1430 by 90;
    /// sizeDelta keeps its last value, so call this again whenever a row is reused in the other
    /// role.
    /// </summary>
    public void SetBgRectTransform(bool isPlayer)
    {
        if (isPlayer == true)
        {
            rect_Bg.sizeDelta = new Vector2(1354, 58);
        }
        else
        {
            rect_Bg.sizeDelta = new Vector2(1430, 90);
        }
    }
    /// <summary>
    /// Same fallback pattern as GetTeamMedalSprite, but for the header background: first to fourth
    /// give tiaopm1 to tiaopm4, and anything else gives tiaopm1.
    /// </summary>
    public Sprite GetTeamTitleBgSprite(eTeamSettlementRank type)
    {
        Sprite resultSprite = Singleton<ResourcesManager>.GetInstance().GetSprite("tiaopm" + 1 + "");
        switch(type)
        {
            case eTeamSettlementRank.first:
                resultSprite = Singleton<ResourcesManager>.GetInstance().GetSprite("tiaopm" + 1 + "");
                break;
            case eTeamSettlementRank.second:
                resultSprite = Singleton<ResourcesManager>.GetInstance().GetSprite("tiaopm" + 2 + ""); ;
                break;
            case eTeamSettlementRank.third:
                resultSprite = Singleton<ResourcesManager>.GetInstance().GetSprite("tiaopm" + 3 + "");
                break;
            case eTeamSettlementRank.fourth:
                resultSprite = Singleton<ResourcesManager>.GetInstance().GetSprite("tiaopm" + 4 + "");
                break;
        }
        return resultSprite;
    }
    /// <summary>
    /// Only blue and yellow get their own sprites, landui and huangdui; red, invalid, every other
    /// listed color, the max marker and any unlisted value all return hongdui.
    /// </summary>
    public Sprite GetTeamBgSprite(eTeamColorTag type)
    {
        Sprite spr = Singleton<ResourcesManager>.GetInstance().GetSprite("hongdui");
        switch(type)
        {
            case eTeamColorTag.invalid_team_tag:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("hongdui");
                break;
            case eTeamColorTag.red_team_tag:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("hongdui");
                break;
            case eTeamColorTag.blue_team_tag:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("landui");
                break;
            case eTeamColorTag.yellow_team_tag:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("huangdui");
                break;
            case eTeamColorTag.green_team_tag:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("hongdui");
                break;
            case eTeamColorTag.purple_team_tag:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("hongdui");
                break;
            case eTeamColorTag.brown_team_tag:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("hongdui");
                break;
            case eTeamColorTag.orange_team_tag:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("hongdui");
                break;
            case eTeamColorTag.team_tag_max:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("hongdui");
                break;
        }
        return spr;
    }
}
