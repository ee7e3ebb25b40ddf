using UnityEngine;
/// <summary>
/// Holds a callback with a counter that starts at zero; the second constructor argument is not
/// stored.
/// </summary>
public class MsgEventCheck
{
    public int checkTime;
    public System.Action checkEvent;
    public System.Action OnDestoryEvent;

    public MsgEventCheck(System.Action _ac, System.Action destoryAc = null)
    {
        checkTime = 0;
        checkEvent = _ac;
    }
}
