using System.IO;
using Assets.Scripts.Network.tnet;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// The one TCP link to the server: connects to ip:port, sends messages, and each frame runs the
/// socket events, which dispatch the received messages, then the parked retries and the heartbeat.
/// </summary>
public class NetWorkManager : MonoBehaviour
{
    public static NetWorkManager instance = null;

    /// <summary>
    /// Address of the load balancer; its host is also the host of the HTTP rank pages.
    /// </summary>
    public string m_defaultIp = "127.0.0.1";
    public int m_defaultPort = 9000;

    /// <summary>
    /// Address of the next Connect: the load balancer first, then the gate it names.
    /// </summary>
    public string ip = "127.0.0.1";
    public int port = 9000;

    /// <summary>
    /// Set when the login is answered; from then on the heartbeat runs while a link is up.
    /// </summary>
    public bool isLoginSuccess = false;

    /// <summary>
    /// Seconds between two heartbeats.
    /// </summary>
    public float heartBeatInterval = 5f;

    /// <summary>
    /// Raised when a link is up; the start code sends the login from it on the gate link.
    /// </summary>
    public TcpSession.TcpSessionEvent OnEvtConnected;

    /// <summary>
    /// Raised when a connect fails.
    /// </summary>
    public TcpSession.TcpSessionEvent OnEvtConnectFailed;

    /// <summary>
    /// Raised when a link goes down. A plain field: the handler in place at that moment is the one
    /// called, so a caller may swap it just before DisConnected.
    /// </summary>
    public TcpSession.TcpSessionEvent OnEvtDisconnect;

    /// <summary>
    /// Send and receive buffer size; above the 32767-byte largest frame plus one socket read.
    /// </summary>
    private const int BufferSize = 64 * 1024;

    private TcpSession m_session = null;
    private bool m_connected = false;
    private float m_heartBeatTime = 0;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        TNet.GetInstance().Loop();
        MessageHandlerManager.Instance.CheckMsgEvent();

        if (m_connected && isLoginSuccess)
        {
            m_heartBeatTime += Time.unscaledDeltaTime;
            if (m_heartBeatTime >= heartBeatInterval)
            {
                m_heartBeatTime = 0;
                CoreDataManager.instance.SendHeartBeatReq();
            }
        }
    }

    /// <summary>
    /// Opens a new link to ip:port; the current one, if any, is left to close on its own.
    /// </summary>
    public void Connect()
    {
        TcpSession session = new TcpSession(TNet.GetInstance());
        session.OnEvtConnected = () =>
        {
            if (Gone(session))
            {
                return;
            }
            m_session = session;
            m_connected = true;
            m_heartBeatTime = 0;
            // Answers awaited from an earlier link never come.
            MessageHandlerManager.Instance.ClearServerAwsCheck();
            if (OnEvtConnected != null)
            {
                OnEvtConnected();
            }
        };
        session.OnEvtConnectFailed = () =>
        {
            Debug.LogWarning("[Network] cannot connect to " + ip + ":" + port);
            if (OnEvtConnectFailed != null)
            {
                OnEvtConnectFailed();
            }
        };
        session.OnEvtDisconnect = () => OnSessionDisconnect(session);
        session.OnMsg = (id, data) =>
        {
            if (!Gone(session))
            {
                MessageHandlerManager.Instance.Dispatch(id, data);
            }
        };
        m_session = session;
        m_connected = false;
        session.Connect(ip, port, BufferSize, BufferSize);
    }

    /// <summary>
    /// Closes the current link; OnEvtDisconnect follows in a later frame.
    /// </summary>
    public void DisConnected()
    {
        if (m_session != null)
        {
            m_session.Close();
        }
    }

    /// <summary>
    /// Sends one message on the current link; nothing is sent without one.
    /// </summary>
    public void SendMessage(int id, IExtensible msg)
    {
        if (m_session == null || !m_connected)
        {
            Debug.LogWarning("[Network] not connected, message " + id + " dropped");
            return;
        }
        MemoryStream ms = new MemoryStream();
        Serializer.NonGeneric.Serialize(ms, msg);
        m_session.SendMessage((short)id, ms);
    }

    /// <summary>
    /// True, after closing the link, once this manager is destroyed: a link it left open raises
    /// nothing.
    /// </summary>
    private bool Gone(TcpSession session)
    {
        if (this != null)
        {
            return false;
        }
        session.Close();
        return true;
    }

    private void OnSessionDisconnect(TcpSession session)
    {
        if (this == null)
        {
            return;
        }
        if (session == m_session)
        {
            m_session = null;
            m_connected = false;
        }
        TcpSession.TcpSessionEvent handler = OnEvtDisconnect;
        if (handler != null)
        {
            handler();
        }
    }
}
