using System.Collections.Generic;

/// <summary>
/// The live scene objects by unit id: the account id for roles, the serial id for food, props
/// and plots.
/// </summary>
public class ObjectManager : Singleton<ObjectManager>
{
    private readonly Dictionary<long, RoleBase> m_roles = new Dictionary<long, RoleBase>();
    private readonly Dictionary<long, ItemBase> m_items = new Dictionary<long, ItemBase>();

    /// <summary>Every live object, roles first.</summary>
    public List<ObjectBase> AllObjects
    {
        get
        {
            List<ObjectBase> all = new List<ObjectBase>(m_roles.Values);
            all.AddRange(m_items.Values);
            return all;
        }
    }

    public List<RoleBase> AllRoles
    {
        get { return new List<RoleBase>(m_roles.Values); }
    }

    /// <summary>The last flag logs a miss; callers pass false where a miss is normal.</summary>
    public bool GetRoleByUnitId(long unitId, out RoleBase role, bool logMiss = false)
    {
        if (m_roles.TryGetValue(unitId, out role))
        {
            return true;
        }
        if (logMiss)
        {
            IxrilorCustom.Debug.Info("can not find role, id is : " + unitId);
        }
        return false;
    }

    public bool GetItemByUnitId(long serialId, out ItemBase item, bool logMiss = false)
    {
        if (m_items.TryGetValue(serialId, out item))
        {
            return true;
        }
        if (logMiss)
        {
            IxrilorCustom.Debug.Info("can not find item, id is : " + serialId);
        }
        return false;
    }

    /// <summary>Whether an item (food, prop or plot) with this serial id is live.</summary>
    public bool IsContainsKey(long serialId)
    {
        return m_items.ContainsKey(serialId);
    }

    /// <summary>A later object with the same id replaces the earlier one.</summary>
    public void AddRoleUnit(RoleBase role)
    {
        m_roles[role.serialID] = role;
    }

    public void AddItemUnit(ItemBase item)
    {
        m_items[item.serialID] = item;
    }

    /// <summary>Removes the object only when it is the one registered under its id.</summary>
    public void RemoveUnit(ObjectBase obj)
    {
        RoleBase role;
        ItemBase item;
        if (m_roles.TryGetValue(obj.serialID, out role) && role == obj)
        {
            m_roles.Remove(obj.serialID);
        }
        else if (m_items.TryGetValue(obj.serialID, out item) && item == obj)
        {
            m_items.Remove(obj.serialID);
        }
    }
}
