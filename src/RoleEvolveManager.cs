/// <summary>
/// Levels from the evolve table: level L covers the points from FoodPoint of L-1 up to below its
/// own FoodPoint, and the last level has no top.
/// </summary>
public class RoleEvolveManager : Singleton<RoleEvolveManager>
{
    /// <summary>The row of a level, clamped to the table: 0 gives level 1's row.</summary>
    public EVOLVE GetEvolveByLevel(int level)
    {
        var list = Singleton<CoreStaticData>.GetInstance().evolveList;
        foreach (EVOLVE evolve in list)
        {
            if (evolve.EvolveLv == level)
            {
                return evolve;
            }
        }
        return level < 1 ? list[0] : list[list.Count - 1];
    }

    /// <summary>
    /// The smallest level whose FoodPoint is above the points, or the last level. With FoodPoint
    /// 30 for level 1 and 60 for level 2: 29 points give 1, 30 give 2.
    /// </summary>
    public int GetLevelBySatiation(int points)
    {
        var list = Singleton<CoreStaticData>.GetInstance().evolveList;
        foreach (EVOLVE evolve in list)
        {
            if (points < evolve.FoodPoint)
            {
                return evolve.EvolveLv;
            }
        }
        return list[list.Count - 1].EvolveLv;
    }
}
