namespace Assets.Scripts.Network.tnetapi
{
    /// <summary>
    /// The socket layer: opens pipes and hands their queued socket events to the main thread.
    /// </summary>
    public interface INet
    {
        void Connect(ITcpSession session, string ip, int port, int ssize, int rsize);

        /// <summary>
        /// Runs the socket events queued since the last call; call it once a frame.
        /// </summary>
        void Loop();
    }

    /// <summary>
    /// One connection's send side.
    /// </summary>
    public interface IPipe
    {
        void Send(byte[] data, int len, bool immediately);

        void Close();
    }

    /// <summary>
    /// What a pipe calls back on the main thread.
    /// </summary>
    public interface ITcpSession
    {
        IPipe _pipe { get; set; }

        void OnConnected();

        void OnConnectFailed();

        void OnDisconnect();

        /// <summary>
        /// Returns the bytes of the one frame it took from data, or 0 when data holds no whole frame.
        /// </summary>
        int OnRecv(byte[] data, int len);
    }
}
