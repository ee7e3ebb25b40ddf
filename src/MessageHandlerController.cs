using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A behaviour whose [MessageHandler] methods handle server messages. They are registered with
/// MessageHandlerManager in OnEnable, so a subclass may declare its own Awake.
/// </summary>
public class MessageHandlerController : MonoBehaviour
{
    private bool m_registered = false;

    protected void OnEnable()
    {
        if (m_registered)
        {
            return;
        }
        m_registered = true;
        foreach (MethodInfo method in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            foreach (MessageHandlerAttribute attr in method.GetCustomAttributes(typeof(MessageHandlerAttribute), true))
            {
                MessageHandlerManager.Instance.RegisterHandler(attr.id, (MessageHandlerManager.MsgHandler)Delegate.CreateDelegate(typeof(MessageHandlerManager.MsgHandler), this, method));
            }
        }
    }
}
