using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏结算单个item
/// </summary>
public class SettlementItem : MonoBehaviour
{
    /// <summary>
    /// 结算
    /// </summary>
    public Image medal;
    /// <summary>
    /// 自身等级
    /// </summary>
    public Text levelMax;
    /// <summary>
    /// 背景
    /// </summary>
    public GameObject bg;
    /// <summary>
    /// 排名
    /// </summary>
    public Text rank;
    /// <summary>
    /// 昵称
    /// </summary>
    public Text nickName;
    /// <summary>
    /// 击杀数量
    /// </summary>
    public Text kill;
    /// <summary>
    /// 最高连杀
    /// </summary>
    public Text conkill;
    /// <summary>
    /// 死亡次数
    /// </summary>
    public Text death;
    /// <summary>
    /// 吃的食物
    /// </summary>
    public Text eatFood;
    /// <summary>
    /// 提示数量
    /// </summary>
    public Text useProp;

}
