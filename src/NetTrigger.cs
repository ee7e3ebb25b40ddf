/*
 * Trigger object exposing scene and plot IDs, a plot flag and an x, y position as int64
 * attributes, each looked up by name. A missing one reads as 0 with a warning labelled "trigger".
 */
using System;
using UnityEngine;
using IxrilorCustom;
using tframework;
using monster;

[Serializable]
public class NetTRIGGER : NetObject
{
    public NetTRIGGER(long id) : base(id, "trigger")
    {

    }

    public NetTRIGGER(oObject obj) : base(obj, "trigger")
    {

    }

    public long sceneid { get { return GetAttrInt64("sceneid"); } } 

    public long plotid { get { return GetAttrInt64("plotid"); } }

    public long plotflag { get { return GetAttrInt64("plotflag"); } }

    public long x { get { return GetAttrInt64("x"); } }

    public long y { get { return GetAttrInt64("y"); } }
}
