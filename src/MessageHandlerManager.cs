using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;

/// <summary>
/// Dispatches server messages by id: the registered handler reads the message, the requests
/// waiting for that id are released, then the callbacks added for it run. It also runs the
/// parked retries (MsgEventCheck) once a frame.
/// </summary>
public class MessageHandlerManager : Singleton<MessageHandlerManager>
{
    /// <summary>
    /// Reads one message body.
    /// </summary>
    public delegate void MsgHandler(MemoryStream ms, out IExtensible msgBase);

    private class MsgCallBack
    {
        public Action<IExtensible> action;
        public bool once;
    }

    /// <summary>
    /// Tries a parked check gets before its fallback runs and it is dropped.
    /// </summary>
    public int maxCheckTime = 300;

    /// <summary>
    /// A retry sets this to true when it has done its work.
    /// </summary>
    public bool EventCheckResult = false;

    /// <summary>
    /// Retries of messages whose target was not there yet; tried once a frame by CheckMsgEvent.
    /// </summary>
    public List<MsgEventCheck> MsgEventCheck = new List<MsgEventCheck>();

    private Dictionary<int, MsgHandler> m_handlers = new Dictionary<int, MsgHandler>();
    private Dictionary<int, List<MsgCallBack>> m_callBacks = new Dictionary<int, List<MsgCallBack>>();
    /// <summary>
    /// Client request id to the server id that answers it, while the answer is awaited.
    /// </summary>
    private Dictionary<int, int> m_serverAwsChecks = new Dictionary<int, int>();

    /// <summary>
    /// A later handler for the same id replaces the earlier one.
    /// </summary>
    public void RegisterHandler(int msgId, MsgHandler handler)
    {
        m_handlers[msgId] = handler;
    }

    /// <summary>
    /// Adds a callback for msgId, after any already added; once removes it after its first call.
    /// </summary>
    public void AddMsgCallBack(int msgId, Action<IExtensible> callBack, bool once)
    {
        List<MsgCallBack> list;
        if (!m_callBacks.TryGetValue(msgId, out list))
        {
            list = new List<MsgCallBack>();
            m_callBacks.Add(msgId, list);
        }
        list.Add(new MsgCallBack() { action = callBack, once = once });
    }

    /// <summary>
    /// False while an earlier request with this id still awaits its answer.
    /// </summary>
    public bool ClientReqCheck(int clientReqId)
    {
        if (m_serverAwsChecks.ContainsKey(clientReqId))
        {
            UnityEngine.Debug.LogWarning("request " + clientReqId + " still awaits " + m_serverAwsChecks[clientReqId]);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Holds clientReqId back until a message with serverAwsId arrives.
    /// </summary>
    public void AddServerAwsCheck(int clientReqId, int serverAwsId)
    {
        m_serverAwsChecks[clientReqId] = serverAwsId;
    }

    /// <summary>
    /// Releases every awaited request, for a new link.
    /// </summary>
    public void ClearServerAwsCheck()
    {
        m_serverAwsChecks.Clear();
    }

    /// <summary>
    /// Handles one received message. An id without a handler is skipped. An exception from the
    /// handler or a callback is logged and goes no further, so the frame still counts as read and
    /// the link goes on; the callbacks still run if the handler had read the message.
    /// </summary>
    public void Dispatch(int msgId, MemoryStream ms)
    {
        MsgHandler handler;
        if (!m_handlers.TryGetValue(msgId, out handler))
        {
            UnityEngine.Debug.LogWarning("no handler for message " + msgId);
            return;
        }
        IExtensible msg = null;
        try
        {
            handler(ms, out msg);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);
        }

        List<int> answered = new List<int>();
        foreach (KeyValuePair<int, int> check in m_serverAwsChecks)
        {
            if (check.Value == msgId)
            {
                answered.Add(check.Key);
            }
        }
        foreach (int req in answered)
        {
            m_serverAwsChecks.Remove(req);
        }

        List<MsgCallBack> list;
        if (msg != null && m_callBacks.TryGetValue(msgId, out list))
        {
            foreach (MsgCallBack callBack in list.ToArray())
            {
                if (callBack.once)
                {
                    list.Remove(callBack);
                }
                try
                {
                    callBack.action(msg);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
            }
        }
    }

    /// <summary>
    /// Tries each parked check once: a success drops it; after maxCheckTime failed tries its
    /// fallback runs and it is dropped.
    /// </summary>
    public void CheckMsgEvent()
    {
        foreach (MsgEventCheck check in MsgEventCheck.ToArray())
        {
            EventCheckResult = false;
            try
            {
                if (check.checkEvent != null)
                {
                    check.checkEvent();
                }
            }
            catch (Exception e)
            {
                // A try that throws counts as failed, so it cannot stop the checks after it.
                UnityEngine.Debug.LogException(e);
                EventCheckResult = false;
            }
            if (EventCheckResult)
            {
                MsgEventCheck.Remove(check);
            }
            else if (++check.checkTime >= maxCheckTime)
            {
                MsgEventCheck.Remove(check);
                if (check.OnDestroyEvent != null)
                {
                    check.OnDestroyEvent();
                }
            }
        }
    }
}
