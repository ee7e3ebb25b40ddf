using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A team's score with its players; the player list starts empty, never null.
/// </summary>
public class SettlementTeamInfo 
{
    public int Score;
    public monster.eTeamTag teamTag;
    public List<SettlementNetPLAYER> players = new List<SettlementNetPLAYER>();
}
/// <summary>
/// isPlayer marks whether this entry is a player row.
/// </summary>
public class SettlementNetPLAYER
{
    public bool isPlayer;
    public eTeamSettlementRank TeamRank;
    public NetPLAYER netPlayer;
}
