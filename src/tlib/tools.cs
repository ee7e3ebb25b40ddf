/*
 * Converts 16-bit values to and from two bytes, low byte first; for example, bytes 0x0A, 0x00 read
 * as 10.
 */
namespace tlib
{
    class tools
    {
        public tools()
        {}

        public static short BytesToShort(byte[] buff, int offset)
        {
            int low, high;
            low = buff[offset] & 0xff;
            high = (buff[offset + 1] & 0xff) << 8;
            return (short)(low | high);
        }

        public static void ShortToBytes(int value, ref byte[] buff, int offset)
        {
            buff[offset + 1] = (byte)((value >> 8) & 0xff);
            buff[offset] = (byte)(value & 0xff);
        }
    }
}
