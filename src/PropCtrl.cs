/*
 * After the base setup, gives the Spine child a map-layer RendererLayerCtrl, creating one only if
 * none exists. It builds a SkeletonAnimation from PropSpineInfoDic when none was found and the id
 * is listed. It then binds a PropItem as item and gameObj.
 */
using UnityEngine;
using Spine;
using Spine.Unity;


/// <summary>
/// 静态道具控制器
/// </summary>
public class PropCtrl : ItemCtrl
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

        // An existing SkeletonAnimation is kept as it is, without switching its data to this id.
        if (skeletonAnim == null)
        {
            if (Singleton<CoreStaticData>.GetInstance().PropSpineInfoDic.ContainsKey(_id))
            {
                skeletonAnim = Spine.Unity.SkeletonAnimation.AddToGameObject(spineGameobj, Singleton<CoreStaticData>.GetInstance().PropSpineInfoDic[_id].spineData);
            }
        }
       

        item = new PropItem(this);
        this.gameObj = item;
    }
}
