namespace tlib
{
    class tools
    {
        public tools()
        {}

        public static short BytesToShort(byte[] buff, int offset)
        {
            int a1, a2;
            a1 = (int)buff[offset] & 0xff;
            a2 = ((int)buff[offset + 1] & 0xff) << 8;
            return (short)(a1 | a2);
        }

        public static void ShortToBytes(int value, ref byte[] buff, int offset)
        {
            buff[offset + 1] = (byte)((value >> 8) & 0xff);
            buff[offset] = (byte)(value & 0xff);
        }
    }
}
