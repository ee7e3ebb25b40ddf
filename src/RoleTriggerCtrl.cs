using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The local role's contacts (trigger messages between its collider and the others'). Touching
/// food, a prop while none is held, or a role it can eat sends the request once per target; the
/// reply frees food and props (ResetTriggerDic), a refused devour clears the target's inEat. A
/// target still touched when freed is asked for again.
/// </summary>
public class RoleTriggerCtrl : MonoBehaviour
{
    private PlayerRole m_role;
    private readonly HashSet<long> m_triggerDic = new HashSet<long>();

    public void Init(PlayerRole role)
    {
        m_role = role;
        m_triggerDic.Clear();
    }

    /// <summary>The server answered for that food or prop, success or not.</summary>
    public void ResetTriggerDic(long serialId)
    {
        m_triggerDic.Remove(serialId);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Check(other.GetComponent<ObjCtrl>());
    }

    void OnTriggerStay2D(Collider2D other)
    {
        Check(other.GetComponent<ObjCtrl>());
    }

    private void Check(ObjCtrl ctrl)
    {
        if (ctrl == null || ctrl.gameObj == null || m_role == null || m_role.isDie
            || !Singleton<MainGameManager>.GetInstance().IsGameStart || m_triggerDic.Contains(ctrl.serialID))
        {
            return;
        }
        if (ctrl is FoodCtrl)
        {
            m_triggerDic.Add(ctrl.serialID);
            CoreDataManager.instance.SendDevourFood(ctrl.serialID);
        }
        else if (ctrl is PropCtrl && m_role.currProp == null)
        {
            m_triggerDic.Add(ctrl.serialID);
            CoreDataManager.instance.SendPickupPropReq(ctrl.serialID);
        }
        else if (ctrl is OtherRoleCtrl)
        {
            RoleBase other = (ctrl as OtherRoleCtrl).role;
            if (other != null && m_role.CanEatRole(other))
            {
                other.inEat = true;
                CoreDataManager.instance.SendDevourEnemy(other.serialID);
            }
        }
    }
}
