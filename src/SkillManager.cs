/*
 * Turns item use, server pushes and buff start or stop events into calls on SkillBase's reflected
 * methods. UseItemSkill resolves the item object and dispatches by its type. The other public
 * methods go straight to ItemSkill_N by id and differ only in the time they pass. That time is
 * either the given value, -999 for the buff's default duration, or 0 to forward a zero duration
 * without a start effect.
 */
using System.Reflection;
using UnityEngine;

public class SkillManager : Singleton<SkillManager>
{
    public SkillManager()
    {

    }
    public void UseItemSkill(long _itemId, long _tar, float _time = -999)
    {
        ItemBase _itemBase;
       
        // An unknown item id returns without any effect.
        if (Singleton<ObjectManager>.GetInstance().GetItemByUnitId(_itemId, out _itemBase, true))
        {
        }
        else
            return;
        if (_itemBase == null) return;
        switch (_itemBase.objType)
        {
            case eObjType.Plot:
                MethodInfo method;
                // A plot can carry several magic ids, and each one runs as its own ItemSkill call.
                foreach (int i in (((_itemBase.objInfo as PLOT).MagicID)))
                {
                    Singleton<SkillBase>.GetInstance().itemSkillsBase.TryGetValue(i, out method);
                    // A missing skill is skipped; the remaining magic ids still apply.
                    if (method == null) { IxrilorCustom.Debug.Log("道具技能。未找到技能原型 magic id ： " + i); continue; }
                    InvokeMethod(method, new object[] { _tar, _time});
                }
                  
                break;
            case eObjType.Food:
                method = Singleton<SkillBase>.GetInstance().foodSkillsBase;
                // Food uses the single FoodSkill method with the object's DicID. If no such method
                // was found, InvokeMethod returns without doing anything.
                InvokeMethod(method, new object[] { _itemBase.objInfo.DicID, _tar });
                break;
            case eObjType.Prop:
                // Indexing directly throws KeyNotFoundException for a magic id with no ItemSkill
                // method, whereas the plot branch logs the missing id and moves on.
                method = Singleton<SkillBase>.GetInstance().itemSkillsBase[((_itemBase.objInfo as ITEM).MagicID)];

                InvokeMethod(method, new object[] { _tar, _time});
                break;
            default:
                IxrilorCustom.Debug.Error("道具技能。道具类型未定义： " + _itemBase.objType); return;
        }
    }

    /// <summary>
    /// 服务器推送用
    /// </summary>
    /// <param name="_magicId"></param>
    /// <param name="_tarID"></param>
    /// <param name="_time"></param>
    public void ItemBuffSkill(int _magicId, long _tarID, float _time)
    {
        MethodInfo method = Singleton<SkillBase>.GetInstance().itemSkillsBase[_magicId];
        InvokeMethod(method, new object[] { _tarID, _time });
    }
    public void BuffEffect(int buffId,long tar)
    {
        MethodInfo method = Singleton<SkillBase>.GetInstance().itemSkillsBase[buffId];
        // -999f is the sentinel that makes ItemSkill use the buff's configured duration.
        InvokeMethod(method, new object[] { tar, -999f });
    }

    public void BuffStop(int buffId, long tar)
    {
        MethodInfo method = Singleton<SkillBase>.GetInstance().itemSkillsBase[buffId];
        // A time of 0 makes ItemSkill skip spawning the start effect and forward a zero duration.
        InvokeMethod(method, new object[] { tar, 0 });
    }

    void InvokeMethod(MethodInfo _m, System.Object[] _obj)
    {
        // Returns without invoking anything when the method or the arguments are null.
        if (_m == null ||_obj == null) return;
        _m.Invoke(Singleton<SkillBase>.GetInstance(), _obj);
    }
}
