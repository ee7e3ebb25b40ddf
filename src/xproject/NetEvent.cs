/*
 * Defines network error codes, event kinds and socket states, each numbered from 0.
 */
namespace xproject
{
    /// <summary>
    /// The 0 value, Net_NoError, is also the default for an unset NetErrCode.
    /// </summary>
    public enum NetErrCode
    {
        Net_NoError = 0,                //没有错误
        Net_SysError = 1,               //系统调用返回异常
        Net_RecvBuff_Overflow = 2,      //接收缓冲溢出
        Net_SendBuff_Overflow = 3,      //发送缓冲溢出
        Net_Unknown_Exception = 4,      //未知的异常
        Net_OutTime = 5,                //操作超时.

    }

    public enum NetEvtType
    {
        Event_Connect = 0,
        Event_Closed = 1,
        Event_Receive = 2,
    }

    /// <summary>
    /// An unset SocketState is State_Closed.
    /// </summary>
    public enum SocketState
    {
        State_Closed = 0,
        State_Connecting = 1,
        State_Connected = 2,
    }
}
