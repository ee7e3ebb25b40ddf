/*
 * Inspects len bytes of data starting at index and returns an int.
 */
namespace xproject
{
    public interface IPacketBreaker
    {
        int BreakPacket(byte[] data, int index, int len);
    }
}
