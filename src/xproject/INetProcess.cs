/*
 * Handles connect, close and received data (bytes or length), and sends keep-alive packets.
 */
namespace xproject
{
    public interface INetProcess 
    {
        void OnConnect( bool bSuccess );
        void OnClosed( NetErrCode nErrCode );
        void OnReceive(byte[] data);
        void OnReceive(int dataLen);
        bool SendKeepAlivePacket();
    }
}
