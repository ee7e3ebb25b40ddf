/// <summary>
/// Food, props and plots: registered by serial id, shown on the minimap (food and props), and
/// removed when a role eats or picks them up.
/// </summary>
public class ItemBase : ObjectBase
{
    public ItemBase(ItemCtrl _ctrl)
    {
        InitObj(_ctrl);
    }

    public override void InitObj(ObjCtrl _ctrl)
    {
        base.InitObj(_ctrl);
        objInfo = GetInfo(staticID);
        Singleton<ObjectManager>.GetInstance().AddItemUnit(this);
        if (objType != eObjType.Plot)
        {
            CreateMapPoint();
        }
        SetImage();
    }

    /// <summary>The item's table row.</summary>
    protected virtual XMLDataBase GetInfo(int _id)
    {
        return null;
    }

    /// <summary>
    /// The server gave this item to the role of that account: the eat or pick-up effect and sound
    /// play, then the item leaves the map.
    /// </summary>
    public void ItemBeAte(long _tar)
    {
        RoleBase eater;
        Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(_tar, out eater);
        OnBeAte(eater);
        RemoveObject();
        DespawnObj();
    }

    protected virtual void OnBeAte(RoleBase _eater)
    {
    }

    /// <summary>A one-shot effect where the item stood; id 0 is none.</summary>
    protected void PlayEffect(int _effectId)
    {
        if (_effectId != 0 && InPlayerView)
        {
            Singleton<EffectManager>.GetInstance().GetEffect(objTran.position, _effectId, 1f, false, eLayerAddValue.buffParticle, true);
        }
    }
}
