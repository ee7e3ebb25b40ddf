/*
 * Shared setup for role controllers. After the base Init it configures the Spine child's layer
 * controller, loads or swaps the skeleton data for the id, applies the skin of the matching
 * network player, and ensures a SpineHandle exists. RoleMoveEvent is appended after CheckInView,
 * and OnUpdate runs both only while a role is bound, the game has started and the role is alive.
 * The subclasses shown assign role after this Init returns.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// 角色Monobehaviour类
/// </summary>
public class RoleCtrl : ObjCtrl
{
    public int Level = 0;
    public RoleBase role;
    /// <summary>
    /// 动作绑定点
    /// </summary>
    [HideInInspector]
    public SpineModel spineModel;

    [HideInInspector]
    public SpineHandle spineHandle;

    RendererLayerCtrl m_layerCtrl;

    public override void Init(int _id, long _sId)
    {
        base.Init(_id, _sId);

        m_layerCtrl = spineGameobj.GetComponent<RendererLayerCtrl>();
        if (m_layerCtrl != null)
        {
            // Roles pass true as the first argument, where items and obstacles pass false.
            m_layerCtrl.SetParaValue(true, eLayerAddValue.map, 10);
        }
        else
        {
            spineGameobj.AddComponent<RendererLayerCtrl>().SetParaValue(true, eLayerAddValue.map, 10);
        }
        
        if (skeletonAnim == null)
        {
            if (Singleton<CoreStaticData>.GetInstance().MonsterSpineInfoDic.ContainsKey(_id))
            {
                skeletonAnim = Spine.Unity.SkeletonAnimation.AddToGameObject(spineGameobj, Singleton<CoreStaticData>.GetInstance().MonsterSpineInfoDic[_id].spineData);
            }
        }
        else if (Singleton<CoreStaticData>.GetInstance().MonsterSpineInfoDic.ContainsKey(_id))
        {
            // A reused skeleton gets this id's data asset and is rebuilt with Initialize(true) so
            // it matches the new data.
            skeletonAnim.skeletonDataAsset = Singleton<CoreStaticData>.GetInstance().MonsterSpineInfoDic[_id].spineData;
            skeletonAnim.Initialize (true);
        }


        NetPLAYER netplayer;
        if (CoreDataManager.instance.GetNetPlayer(_sId, out netplayer))
        {
            // skinid selects a skinDic entry whose SkinResouce is a key into resourceDic, and that
            // resource string becomes the skin name.
            Singleton<SpineAnimationManager>.GetInstance().SetAnimSkin(skeletonAnim, Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().skinDic[(int)netplayer.skinid].SkinResouce].resource);
        }
        else
        {
            IxrilorCustom.Debug.Error("can not find player , id is : " + _sId);
            // After logging, falls back to a fixed skin name.
            Singleton<SpineAnimationManager>.GetInstance().SetAnimSkin(skeletonAnim, "p1");
        }

        if (this.gameObject.GetComponent<SpineModel>() != null)
        {
            spineModel = this.gameObject.GetComponent<SpineModel>();
        }

        if (spineGameobj.GetComponent<SpineHandle>() != null)
        {
            spineHandle = spineGameobj.GetComponent<SpineHandle>();
        }
        else
        {
            spineHandle = spineGameobj.AddComponent<SpineHandle>();
        }

        AddOnUpdateEvents(RoleMoveEvent);
    }

    public override void OnUpdate()
    {
        // Before the game starts, or while the role is dead, no handler runs, so CheckInView's
        // counter also pauses.
        if (role != null && Singleton<MainGameManager>.GetInstance().IsGameStart && !role.isDie)
        {
            base.OnUpdate();
        }
    }

    public void RoleMoveEvent()
    {
        if (role != null && Singleton<MainGameManager>.GetInstance().IsGameStart && !role.isDie)
        {
            // Move callbacks fire only while the role is moving, but the animation check runs on
            // every tick.
            if (role.roleMoveState == eMoveState.move)
            {
                if (role.MoveAction != null)
                {
                    role.MoveAction();
                }
                if (role.MoveActionListener != null)
                {
                    role.MoveActionListener();
                }
            }
            role.CheckChangeMoveAnimation();
        }
    }
}
