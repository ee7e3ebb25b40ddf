/*
 * Task object exposing uniqueid, taskid, rate and flag as int64 attributes. Each read returns 0
 * and logs a warning labelled "task" when that attribute has not been set.
 */
using System;
using UnityEngine;
using IxrilorCustom;
using tframework;
using monster;


[Serializable]
public class NetTASK : NetObject
{
    public NetTASK(long id) : base(id, "task")
    {

    }

    public NetTASK(oObject obj) : base(obj, "task")
    {

    }

    public long uniqueid { get { return GetAttrInt64("uniqueid"); } } 

    public long taskid { get { return GetAttrInt64("taskid"); } }

    public long rate { get { return GetAttrInt64("rate"); } }

    public long flag { get { return GetAttrInt64("flag"); } }
}
