/*
 * Holds a networked object's attributes as name-to-oAttribute entries and tells listeners when the
 * server changes them. Init and SetAttr take server attributes, update the stored value in place
 * or add a new entry, then fire the per-name handlers and the any-change handlers. The typed
 * SetAttr* methods write values locally without notifying anyone. Typed getters read one field of
 * the stored value and fall back to a default when the name is absent; subclasses expose fixed
 * attribute names as properties.
 */
using System.Collections.Generic;
using tframework;

public partial class NetObject
{
    public long ID = 0;

    public delegate void OnAttributeChange(long id, oAttribute attr);

    /// <summary>
    /// Multicast handler called for every attribute set through SetAttr, after that attribute's
    /// named handler.
    /// </summary>
    private event OnAttributeChange m_AnyHandle = null;

    /// <summary>
    /// Per-name handlers. Several registrations for one name combine into one multicast delegate,
    /// which is called in registration order.
    /// </summary>
    private Dictionary<string, OnAttributeChange> m_onAttrsChange = new Dictionary<string, OnAttributeChange>();

    private Dictionary<string, oAttribute> m_Attrs = new Dictionary<string, oAttribute>();

    /// <summary>
    /// Used only to label the missing-attribute warning in GetAttrInt64.
    /// </summary>
    public string className = "Object";

    public NetObject(long id, string className)
    {
        ID = id;
        this.className = className;
    }

    public NetObject(oObject obj, string className)
    {
        this.className = className;
        // Runs before any handler can be registered, so the initial attributes notify no one.
        Init(obj);
    }

    private NetObject()
    {
    }

    public void Init(oObject obj)
    {
        ID = obj.id;

        // Attributes apply in list order; a later duplicate name updates the earlier entry through
        // the existing-entry branch.
        for (int i = 0; i < obj.attrs.Count; ++i)
        {
            SetAttr(obj.attrs[i]);
        }
    }

    public void RegAttrModifyAnyCall(OnAttributeChange handle)
    {
        m_AnyHandle += handle;
    }

    public void RegAttrModifyCall(string attrName, OnAttributeChange handle)
    {
        if (!m_onAttrsChange.ContainsKey(attrName))
        {
            m_onAttrsChange.Add(attrName, handle);
        }
        else
        {
            m_onAttrsChange[attrName] += handle;
        }
    }

    public void SetAttr(oAttribute attr)
    {
        // An existing entry keeps its own type. Only the field matching the stored type is copied
        // from attr, so an incoming value of another type is dropped, and an unknown stored type
        // changes nothing.
        if (m_Attrs.ContainsKey(attr.name))
        {
            oAttribute oldAttr = m_Attrs[attr.name];
            oAttrvalue oldValue = oldAttr.value;

            switch (oldValue.type)
            {
                case (int)oAttrtype.attr_int64:
                    oldValue.value_int64 = attr.value.value_int64;
                    break;
                case (int)oAttrtype.attr_float:
                    oldValue.value_float = attr.value.value_float;
                    break;
                case (int)oAttrtype.attr_string:
                    oldValue.value_string = attr.value.value_string;
                    break;
                case (int)oAttrtype.attr_bool:
                    oldValue.value_bool = attr.value.value_bool;
                    break;
                default:
                    break;
            }


        }
        else
        {
            // A new name stores the incoming attribute as its entry.
            m_Attrs.Add(attr.name, attr);
        }

        // A name that is an eEntityAttr member also updates that key of the int-keyed map.
        eEntityAttr key;
        if (oObject != null && System.Enum.TryParse(attr.name, out key))
        {
            SetAttr((int)key, GetValueString(attr.value));
        }

        // The callback receives the incoming attribute, not the stored one. Named and any-change
        // callbacks fire only here, never from the typed SetAttr* helpers below.
        if (m_onAttrsChange.ContainsKey(attr.name))
        {
            m_onAttrsChange[attr.name](ID, attr);
        }
        if (m_AnyHandle != null)
        {
            m_AnyHandle(ID, attr);
        }
    }

    /// <summary>
    /// On an existing entry, only value_int64 is written and the stored type stays unchanged; a new
    /// entry gets type attr_int64. Neither path fires handlers.
    /// </summary>
    public void SetAttrInt64(string name, long value)
    {
        if (m_Attrs.ContainsKey(name))
        {
            oAttribute attr = m_Attrs[name];

            attr.value.value_int64 = value;
        }
        else
        {
            oAttribute attr = new oAttribute();

            attr.name = name;
            attr.value = new oAttrvalue();
            attr.value.type = (int)oAttrtype.attr_int64;
            attr.value.value_int64 = value;

            m_Attrs.Add(name, attr);
        }
    }

    public void SetAttrFloat(string name, float value)
    {
        if (m_Attrs.ContainsKey(name))
        {
            oAttribute attr = m_Attrs[name];

            attr.value.value_float = value;
        }
        else
        {
            oAttribute attr = new oAttribute();

            attr.name = name;
            attr.value = new oAttrvalue();
            attr.value.type = (int)oAttrtype.attr_float;
            attr.value.value_float = value;

            m_Attrs.Add(name, attr);
        }
    }

    public void SetAttrString(string name, string value)
    {
        if (m_Attrs.ContainsKey(name))
        {
            oAttribute attr = m_Attrs[name];

            attr.value.value_string = value;
        }
        else
        {
            oAttribute attr = new oAttribute();

            attr.name = name;
            attr.value = new oAttrvalue();
            attr.value.type = (int)oAttrtype.attr_string;
            attr.value.value_string = value;

            m_Attrs.Add(name, attr);
        }
    }

    public void SetAttrBool(string name, bool value)
    {
        if (m_Attrs.ContainsKey(name))
        {
            oAttribute attr = m_Attrs[name];

            attr.value.value_bool = value;
        }
        else
        {
            oAttribute attr = new oAttribute();

            attr.name = name;
            attr.value = new oAttrvalue();
            attr.value.type = (int)oAttrtype.attr_bool;
            attr.value.value_bool = value;

            m_Attrs.Add(name, attr);
        }
    }

    /// <summary>
    /// A missing name logs a warning with className and ID and returns 0; the other getters return
    /// their defaults without logging.
    /// </summary>
    public long GetAttrInt64(string name)
    {
        if (m_Attrs.ContainsKey(name))
        {
            return m_Attrs[name].value.value_int64;
        }
        else
        {
            UnityEngine.Debug.LogWarning(className + " " + ID + " can't get attribute: " + name);
            return 0;
        }
    }

    public float GetAttrFloat(string name)
    {
        if (m_Attrs.ContainsKey(name))
        {
            return m_Attrs[name].value.value_float;
        }
        else
        {
            return 0;
        }
    }

    public string GetAttrString(string name)
    {
        if (m_Attrs.ContainsKey(name))
        {
            return m_Attrs[name].value.value_string;
        }
        else
        {
            return null;
        }
    }

    public bool GetAttrBool(string name)
    {
        if (m_Attrs.ContainsKey(name))
        {
            return m_Attrs[name].value.value_bool;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Feeds the int-keyed update in SetAttr. Floats use the current culture's ToString, bools give
    /// True or False, and an unknown type gives an empty string.
    /// </summary>
    private string GetValueString(oAttrvalue value)
    {
        switch (value.type)
        {
            case (int)oAttrtype.attr_int64:
                return value.value_int64.ToString();
            case (int)oAttrtype.attr_float:
                return value.value_float.ToString();
            case (int)oAttrtype.attr_string:
                return value.value_string;
            case (int)oAttrtype.attr_bool:
                return value.value_bool.ToString();
            default:
                return string.Empty;
        }
    }
}
