namespace Assets.Scripts.Network.tnet
{
    /// <summary>
    /// Socket events a pipe queues for TNet.Loop.
    /// </summary>
    public enum netevents
    {
        Connect,
        Break,
        Io
    }

    /// <summary>
    /// State of a pipe's socket.
    /// </summary>
    public enum connectstatus
    {
        Closed,
        Connecting,
        Connected
    }
}
