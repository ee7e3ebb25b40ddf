/*
 * Status object whose single state attribute is read as an int64; when absent it reads 0 with a
 * warning labelled "status".
 */
using System;
using UnityEngine;
using IxrilorCustom;
using tframework;
using monster;


[Serializable]
public class NetSTATUS : NetObject
{
    public NetSTATUS(long id) : base(id, "status")
    {

    }

    public NetSTATUS(oObject obj) : base(obj, "status")
    {

    }

    public long state { get { return GetAttrInt64("state"); } }
}
