using UnityEngine;
/// <summary>
/// Holds a retry callback with a counter that starts at zero, and the fallback to run when the
/// retries give up.
/// </summary>
public class MsgEventCheck
{
    public int checkTime;
    public System.Action checkEvent;
    public System.Action OnDestroyEvent;

    public MsgEventCheck(System.Action checkAction, System.Action destroyAction = null)
    {
        checkTime = 0;
        checkEvent = checkAction;
        OnDestroyEvent = destroyAction;
    }
}
