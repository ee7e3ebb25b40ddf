/// <summary>A prop on the map: picked up with ITEM.PickupSpecial and ITEM.PickupSund.</summary>
public class PropItem : ItemBase
{
    public PropItem(PropCtrl _ctrl) : base(_ctrl)
    {
    }

    public override eObjType objType
    {
        get { return eObjType.Prop; }
    }

    public ITEM propInfo
    {
        // The as cast yields null when objInfo is not an ITEM. SetImage and OnBeAte both read
        // members of propInfo, so they need an ITEM config entry loaded.
        get { return objInfo as ITEM; }
    }

    protected override XMLDataBase GetInfo(int _id)
    {
        // Reads the config entry for _id from itemDic on the shared CoreStaticData instance.
        return Singleton<CoreStaticData>.GetInstance().itemDic[_id];
    }

    public override void SetImage()
    {
        SetObjCollider(propInfo.ItemRadius);
    }

    protected override void OnBeAte(RoleBase _eater)
    {
        PlayEffect(propInfo.PickupSpecial);
        ObjPlaySound(propInfo.PickupSund);
    }
}
