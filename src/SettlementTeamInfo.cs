using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A team's score with its players; playerCount is a list of players despite the name and starts
/// empty, never null.
/// </summary>
public class SettlementTeamInfo 
{
    public int Score;
    public monster.eTeamTag teamTag;
    public List<SettlementNetPLAYER> playerCount = new List<SettlementNetPLAYER>();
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
