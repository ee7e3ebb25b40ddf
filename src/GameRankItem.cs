using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UIFrameWork;

/// <summary>
/// 游戏结算排行榜单个节点
/// </summary>
public class GameRankItem : MonoBehaviour {

    /// <summary>
    /// 等级
    /// </summary>
    public Text rank;
    /// <summary>
    /// 昵称
    /// </summary>
    public Text NickName;
    /// <summary>
    /// 分数
    /// </summary>
    public Text Score;
    /// <summary>
    /// 奖牌
    /// </summary>
    public Image Medal;
    /// <summary>
    /// 自身
    /// </summary>
    public Transform thisTran;
    /// <summary>
    /// 设置节点激活
    /// </summary>
    /// <param name="value"></param>
    public void SetThisTran(bool value)
    {
        // Calls SetActive only when the state actually changes.
        if (thisTran.gameObject.activeSelf != value)
        {
            thisTran.gameObject.SetActive(value);
        }
    }
    /// <summary>
    /// 设置奖牌激活
    /// </summary>
    /// <param name="value"></param>
    public void SetMedalActive(bool value)
    {
        if (Medal != null && Medal.gameObject.activeSelf != value)
        {
            Medal.gameObject.SetActive(value);
        }
    }
    /// <summary>
    /// 设置奖牌
    /// </summary>
    /// <param name="rank"></param>
    public void SetMedal(int rank)
    {
        if (Medal.gameObject != null)
        {
            SetMedalActive(true);
            // For ranks other than 1 to 3 the sprite becomes null, but the medal stays active.
            Medal.sprite = GetMedalByRank(rank);
        }
    }
    /// <summary>
    /// 从资源中获取图片
    /// </summary>
    /// <param name="_rank"></param>
    /// <returns></returns>
    public Sprite GetMedalByRank(int _rank)
    {
        // Stays null for any rank outside 1..3.
        Sprite spr = null;
        switch (_rank)
        {
            case 1:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("guanjunda");
                break;
            case 2:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("yajunda");
                break;
            case 3:
                spr = Singleton<ResourcesManager>.GetInstance().GetSprite("jijunda");
                break;
        }
        return spr;
    }
}
