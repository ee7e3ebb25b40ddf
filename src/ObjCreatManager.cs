using UnityEngine;

/// <summary>
/// Spawns scene objects: a pooled copy of the type's view (Prefab/Obj/&lt;type&gt;), placed and set
/// up by its controller's Init. Art is attached per id by the controllers and models.
/// </summary>
public class ObjCreatManager : Singleton<ObjCreatManager>
{
    private const string m_objPath = "Prefab/Obj/";

    /// <summary>False when the id has no table row or the view gives no controller.</summary>
    public bool GetObjCtrl(int _id, Vector3 _pos, eObjType _type, long _sId, out ObjCtrl _ctrl)
    {
        _ctrl = null;
        if (!HasRow(_id, _type))
        {
            IxrilorCustom.Debug.Error("can not find " + _type + " id : " + _id);
            return false;
        }
        GameObject go = Singleton<ResourcesManager>.GetInstance().GetObj(eResourcesType.Obj, m_objPath + _type, _id);
        if (go == null)
        {
            IxrilorCustom.Debug.Error("can not load obj : " + _type);
            return false;
        }
        go.transform.position = new Vector3(_pos.x, _pos.y, 0);
        _ctrl = go.GetComponent<ObjCtrl>();
        if (_ctrl == null)
        {
            return false;
        }
        _ctrl.Init(_id, _sId);
        return true;
    }

    private bool HasRow(int _id, eObjType _type)
    {
        CoreStaticData data = Singleton<CoreStaticData>.GetInstance();
        switch (_type)
        {
            case eObjType.Food:
                return data.foodDic.ContainsKey(_id);
            case eObjType.Prop:
                return data.itemDic.ContainsKey(_id);
            case eObjType.Plot:
                return data.plotDic.ContainsKey(_id);
            default:
                return data.monsterDic.ContainsKey(_id);
        }
    }
}
