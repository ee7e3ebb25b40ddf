using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The local player's role: moved by the joystick through its rigidbody, it sends its position,
/// its eat and pick-up requests (triggerCtrl) and its prop use, and drives the prop button and
/// the revive view.
/// </summary>
public class PlayerRole : RoleBase
{
    public RoleTriggerCtrl triggerCtrl;

    public PlayerRole(PlayerRoleCtrl _ctrl)
    {
        InitObj(_ctrl);
    }

    public override eObjType objType
    {
        get { return eObjType.PlayerRole; }
    }

    public override void InitObj(ObjCtrl _ctrl)
    {
        triggerCtrl = _ctrl.GetComponent<RoleTriggerCtrl>();
        if (triggerCtrl == null)
        {
            triggerCtrl = _ctrl.gameObject.AddComponent<RoleTriggerCtrl>();
        }
        triggerCtrl.Init(this);
        base.InitObj(_ctrl);
    }

    /// <summary>The position goes to the server as CoreDataManager.SendPlayerMove sends it.</summary>
    public void SendMove()
    {
        CoreDataManager.instance.SendPlayerMove(monster.eMove.start, MoveAngle, objTran.position);
    }

    /// <summary>
    /// Uses the held prop on the targets its ITEM.Aim names: 0 the role itself, 1 every enemy
    /// within EffectScope, 2 the nearest one.
    /// </summary>
    public override void UseCurrProp()
    {
        if (currProp == null || !CanUseProp)
        {
            return;
        }
        List<long> targets = new List<long>();
        if (currProp.Aim == 0)
        {
            targets.Add(serialID);
        }
        else
        {
            float nearest = float.MaxValue;
            foreach (RoleBase role in Singleton<ObjectManager>.GetInstance().AllRoles)
            {
                float dis = Vector3.Distance(role.objTran.position, objTran.position);
                if (role == this || !role.CanSelected || dis > currProp.EffectScope || IsTeammate(role))
                {
                    continue;
                }
                if (currProp.Aim == 1)
                {
                    targets.Add(role.serialID);
                }
                else if (dis < nearest)
                {
                    nearest = dis;
                    targets.Clear();
                    targets.Add(role.serialID);
                }
            }
        }
        CoreDataManager.instance.SendUsePropReq(currProp.ItemID, targets);
    }

    private bool IsTeammate(RoleBase role)
    {
        return Singleton<MainGameManager>.GetInstance().IsGameType(monster.eMatchType.match_type_team) && role.teamTag == teamTag;
    }

    public override void SetCurrProp(ITEM _item)
    {
        base.SetCurrProp(_item);
        UIMainGame ui = Singleton<MainGameManager>.GetInstance().GameUI;
        if (ui != null)
        {
            ui.SetPropIcon(_item.ItemID);
            ui.StartPropScale();
        }
    }

    public override void ClearCurrProp()
    {
        base.ClearCurrProp();
        UIMainGame ui = Singleton<MainGameManager>.GetInstance().GameUI;
        if (ui != null)
        {
            ui.StopChangePropScale();
            ui.ClearPropIcon();
        }
    }

    /// <summary>The local role was eaten: the killer becomes the tracked enemy and the revive view opens.</summary>
    public override void BeAte(long killer)
    {
        base.BeAte(killer);
        SetMoveState(eMoveState.idle);
        Singleton<MainGameManager>.GetInstance().SetMyEnemy(killer);
        UIMainGame ui = Singleton<MainGameManager>.GetInstance().GameUI;
        if (ui != null)
        {
            ui.ShowResurView(Singleton<MainGameManager>.GetInstance().ReliveWaitTime);
        }
    }
}
