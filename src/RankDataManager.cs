using System.Collections.Generic;

/// <summary>
/// Grade (tier) lookups over the grade table. A score is the player's season or history honour
/// counted in stars: a tier holds the scores from its need_star up to need_star + all_star - 1,
/// and the king tier (all_star 0, the last) holds every score from its need_star up.
/// </summary>
public class RankDataManager : Singleton<RankDataManager>
{
    /// <summary>
    /// The tier whose star band holds the score: the row with the highest need_star not above it.
    /// A score below every band (0 or negative) gives the lowest tier, so the result is never null.
    /// </summary>
    public GRADE GetGradeDataBySatiation(int score)
    {
        List<GRADE> list = Singleton<CoreStaticData>.GetInstance().gradeList;
        GRADE lowest = null;
        GRADE result = null;
        foreach (GRADE grade in list)
        {
            if (lowest == null || grade.need_star < lowest.need_star)
            {
                lowest = grade;
            }
            if (grade.need_star <= score && (result == null || grade.need_star > result.need_star))
            {
                result = grade;
            }
        }
        return result ?? lowest;
    }

    /// <summary>
    /// Stars held inside the score's tier: 0 at the tier's first score; in the king tier the count
    /// has no upper end.
    /// </summary>
    public int GetStarsInRank(int score)
    {
        int stars = score - GetGradeDataBySatiation(score).need_star;
        return stars > 0 ? stars : 0;
    }

    /// <summary>
    /// The tier with that dan_lv (1-based); an unknown level gives the lowest tier.
    /// </summary>
    public GRADE GetGradeDataById(int danLv)
    {
        List<GRADE> list = Singleton<CoreStaticData>.GetInstance().gradeList;
        foreach (GRADE grade in list)
        {
            if (grade.dan_lv == danLv)
            {
                return grade;
            }
        }
        return GetGradeDataBySatiation(int.MinValue);
    }
}
