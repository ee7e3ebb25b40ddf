/*
 * Forwards Unity's per-frame Update to OnUpdate; item holds the wrapped item model.
 */
using UnityEngine;

public class ItemCtrl : ObjCtrl
{
    public ItemBase item;

    public override void Init(int _id, long _sId)
    {
        base.Init(_id, _sId);
    }

    void Update()
    {
        OnUpdate();
    }
}
