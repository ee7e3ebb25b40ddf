using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 等级节点流血
/// </summary>
public class GradeConditionItem : MonoBehaviour {

    /// <summary>
    /// 所有等级节点的父节点
    /// </summary>
    public RectTransform rect_Parent;
    /// <summary>
    /// 描述文本
    /// </summary>
    public Text txt_condition;
    /// <summary>
    /// 奖杯
    /// </summary>
    public Text txt_rewardCount;
    /// <summary>
    /// 设置描述
    /// </summary>
    /// <param name="str"></param>
    public void SetCondition(string str)
    {
        // Each setter skips an unassigned field, so a prefab may leave any of them out.
        if (txt_condition != null)
        {
            txt_condition.text = str;
        }
    }
    /// <summary>
    /// 设置奖杯数量
    /// </summary>
    /// <param name="str"></param>
    public void SetRewardCount(string str)
    {
        if (txt_rewardCount != null)
        {
            txt_rewardCount.text = str;
        }
    }
    /// <summary>
    /// 设置
    /// </summary>
    /// <param name="vect"></param>
    public void SetParentTransform(Vector3 vect)
    {
        if (rect_Parent != null)
        {
            // Moves the shared parent of all grade nodes; vect is an anchored position within that
            // parent's layout.
            rect_Parent.anchoredPosition3D = vect;
        }
    }
    /// <summary>
    /// 设置描述激活状态
    /// </summary>
    /// <param name="value"></param>
    public void SetConditionAct(bool value)
    {
        if (txt_condition != null && txt_condition.gameObject.activeSelf != value)
        {
            txt_condition.gameObject.SetActive(value);
        }
    } 

}
