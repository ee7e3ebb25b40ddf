/*
 * Wraps a server object and reads its attributes from a string map keyed by attribute id, parsing
 * the text on every read. The typed getters return 0, or null for strings, when the key is missing
 * or its text does not parse. SetAttr only overwrites ids that are already in the map.
 */
using tframework;
using UnityEngine;

public partial class NetObject
{

    public oObject oObject { get; private set; }

    public NetObject(oObject obj)
    {
        oObject = obj;
        Init(obj);
    }

    /// <summary>
    /// 判断属性类型
    /// </summary>
    /// <param name="attr"></param>
    /// <returns></returns>
    public int GetAttr_int(eEntityAttr attr)
    {
        // Example: a stored "42" gives 42. A stored "4.5" fails int parsing and gives 0, while
        // GetAttr_float gives 4.5 for it.
        string str_value;
        if (!oObject.attr_str_map.c2list_pair.TryGetValue((int)attr, out str_value))
        {
            return 0;
        }

        int int_value;
        if (!int.TryParse(str_value, out int_value))
        {
            return 0;
        }

        return int_value;
    }


    public float GetAttr_float(int attr)
    {
        return GetAttr_float((eEntityAttr)attr);
    }


    public float GetAttr_float(eEntityAttr attr)
    {
        string str_value;
        if (!oObject.attr_str_map.c2list_pair.TryGetValue((int)attr, out str_value))
        {
            return 0;
        }

        float float_value;
        if (!float.TryParse(str_value, out float_value))
        {
            return 0;
        }

        return float_value;
    }


    public string GetAttr_str(int attr)
    {
        return GetAttr_str((eEntityAttr)attr);
    }


    public string GetAttr_str(eEntityAttr attr)
    {
        string str_value;
        if (!oObject.attr_str_map.c2list_pair.TryGetValue((int)attr, out str_value))
        {
            return null;
        }

        return str_value;
    }



    /// <summary>
    /// 设置属性值
    /// </summary>
    /// <param name="id">属性类型</param>
    /// <param name="value">属性值</param>
    public void SetAttr(int id, string value)
    {
        // An id that is not already in the map is dropped without notice, so syncs can change only
        // the keys the object arrived with.
        if (oObject.attr_str_map.c2list_pair.ContainsKey(id))
        {
            oObject.attr_str_map.c2list_pair[id] = value;
        }
    }
    /// <summary>
    /// 设置属性值
    /// </summary>
    /// <param name="node">属性结构体</param>
    public void SetAttr(oc2list_pair node)
    {
        SetAttr(node.key, node.value);
    }
}
