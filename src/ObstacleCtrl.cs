/*
 * Runs the base setup, then adds a map-layer RendererLayerCtrl to the obstacle's root object.
 */
using UnityEngine;
/// <summary>
/// 障碍物控制类
/// </summary>
public class ObstacleCtrl : ObjCtrl
{
    public override void Init(int _id, long _sId)
    {
        base.Init(_id, _sId);

        this.gameObject.AddComponent<RendererLayerCtrl>().SetParaValue(false, eLayerAddValue.map, 10);
    }
}
