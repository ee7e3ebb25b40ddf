using UnityEngine;
/// <summary>
/// 战队信息
/// </summary>
public class MainGameTeamInfo {

    /// <summary>
    /// 是否自己的队伍
    /// </summary>
    public bool isMyTeam;
    /// <summary>
    /// 战队标签
    /// </summary>
    public monster.eTeamTag teamTag;
    /// <summary>
    /// 战队背景图
    /// </summary>
    public Sprite spr_teamColorBg;
    /// <summary>
    /// 战队图标背景
    /// </summary>
    public Sprite spr_teamColor;
    /// <summary>
    /// 图标填充值
    /// </summary>
    public float fillValue;
    /// <summary>
    /// 战队分数
    /// </summary>
    public int Point;
    /// <summary>
    /// 战队击杀数
    /// </summary>
    public int killenemy;
}
