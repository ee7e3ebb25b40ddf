/*
 * Plain data holder for one team's tag, color sprites, fill value, points and kills.
 */
using UnityEngine;

public class TeamInfo
{
    public monster.eTeamTag teamTag;
    public Sprite spr_teamColorBg;
    public Sprite spr_teamColor;
    public float fillValue;
    public int Point;
    public int killenemy;
}
