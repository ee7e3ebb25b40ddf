/*
 * Binds an OtherRole as both role and gameObj after the base setup, and runs OnUpdate on each
 * FixedUpdate.
 */
using UnityEngine;
using DG.Tweening;

public class OtherRoleCtrl : RoleCtrl
{
    public override void Init(int _id, long _sId)
    {
        base.Init(_id, _sId);
        role = new OtherRole(this);
        this.gameObj = role; 
    }

    void FixedUpdate()
    {
        OnUpdate();
    }

   
}
