/*
 * After the base setup, gives the Spine child a map-layer RendererLayerCtrl, creating one only if
 * none exists. It builds a SkeletonAnimation from PlotSpineInfoDic when none was found and the id
 * is listed. It then binds a PlotItem as both item and gameObj, so CheckInView reports to it.
 */
using UnityEngine;

/// <summary>
/// 动画道具控制器
/// </summary>
public class PlotItemCtrl : ItemCtrl
{
    public override void Init(int _id, long _sId)
    {
        base.Init(_id, _sId);
        RendererLayerCtrl layerCtrl = spineGameobj.GetComponent<RendererLayerCtrl>();
        if (layerCtrl != null)
        {
            layerCtrl.SetParaValue(false, eLayerAddValue.map, 10);
        }
        else
        {
            spineGameobj.AddComponent<RendererLayerCtrl>().SetParaValue(false, eLayerAddValue.map, 10);
        }


        if (skeletonAnim == null)
        {
            if (Singleton<CoreStaticData>.GetInstance().PlotSpineInfoDic.ContainsKey(_id))
            {
                skeletonAnim = Spine.Unity.SkeletonAnimation.AddToGameObject(spineGameobj, Singleton<CoreStaticData>.GetInstance().PlotSpineInfoDic[_id].spineData);
            }
        }

        item = new PlotItem(this);
        this.gameObj = item;
    }
}
