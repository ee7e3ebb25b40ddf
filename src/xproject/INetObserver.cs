/*
 * Receives callbacks for connection results, closure reasons, and per-message send and receive
 * sizes.
 */
namespace xproject
{
    public interface INetObserver
    {
        void OnConnect(bool bSuccess);
        void OnClosed(NetErrCode nErrCode);
        void OnReceive(uint dwType, int nLen);
        void OnSend(uint dwType, int nLen);
    }
}
