using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Orderings and medals shared by the rank, settlement and in-match windows. Sorts return a new
/// list, highest first; equal values keep their input order.
/// </summary>
public class UIArithmeticManager : Singleton<UIArithmeticManager>
{
    /// <summary>
    /// Players by kills for SingleKillCount, by current points for every other condition.
    /// </summary>
    public List<NetPLAYER> SortByWinCondition(eWinCondition type, List<NetPLAYER> list)
    {
        if (type == eWinCondition.SingleKillCount)
        {
            return list.OrderByDescending(p => p.kill_enemy).ToList();
        }
        return list.OrderByDescending(p => p.cur_point).ToList();
    }

    /// <summary>
    /// Teams by kills for TeamKillCount, by points for every other condition.
    /// </summary>
    public List<MainGameTeamInfo> SortByWinCondition(eWinCondition type, List<MainGameTeamInfo> list)
    {
        if (type == eWinCondition.TeamKillCount)
        {
            return list.OrderByDescending(t => t.killenemy).ToList();
        }
        return list.OrderByDescending(t => t.Point).ToList();
    }

    /// <summary>
    /// One team's players by current points.
    /// </summary>
    public List<NetPLAYER> TeamSettlementSort(List<NetPLAYER> list)
    {
        return list.OrderByDescending(p => p.cur_point).ToList();
    }

    /// <summary>
    /// Medal of a 1-based rank: gold, silver, bronze for 1 to 3, null for any other rank.
    /// </summary>
    public Sprite GetMedalByRank(int rank)
    {
        switch (rank)
        {
            case 1:
                return Singleton<ResourcesManager>.GetInstance().GetSprite("guanjunda");
            case 2:
                return Singleton<ResourcesManager>.GetInstance().GetSprite("yajunda");
            case 3:
                return Singleton<ResourcesManager>.GetInstance().GetSprite("jijunda");
        }
        return null;
    }
}
