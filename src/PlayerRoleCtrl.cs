/*
 * Binds a PlayerRole after the base setup. On each FixedUpdate it runs OnUpdate and sends movement
 * about every 0.1s while the role is alive and moving.
 */
using UnityEngine;
using System.Threading;

public class PlayerRoleCtrl : RoleCtrl
{
    public override void Init(int _id, long _sId)
    {
        base.Init(_id, _sId);
        //object type to PlayerRole
        role = new PlayerRole(this);
        this.gameObj = role;
    }

    float AccumulatedTime = 0;
    float FrameLength = 0.1f;
    public void FixedUpdate()
    {
        // Sends at most once per FixedUpdate. Subtracting 0.1 instead of resetting carries the
        // remainder into the next interval.
        AccumulatedTime += Time.deltaTime;
        if (AccumulatedTime > FrameLength)
        {
            if (role != null && Singleton<MainGameManager>.GetInstance().IsGameStart && !role.isDie && role.roleMoveState == eMoveState.move)
            {
                if (CoreDataManager.IsInstanced)
                {
                    (role as PlayerRole).SendMove();
                }
            }
            AccumulatedTime -= FrameLength;
        }
        OnUpdate();
    }
    public Thread moveThread;
}
