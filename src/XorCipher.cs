internal static class XorCipher
{
    public static byte[] ApplyXorStream(byte[] key, byte[] data)
    {
        byte Prev = key[1];
        int len = data.Length;
        byte feedback = (byte)(len + 11 ^ Prev + 7);
        uint seed = (((uint)key[0] | ((uint)key[2] << 8)) + ((uint)feedback << 3));
        uint Temp = 0;
        for (int i = 0; i < len; i++)
        {
            if ((i & 0x01) == 0)
            {
                seed = (seed * 214013) + 2531011;
                Temp = (seed >> 0x10);
            }
            byte Next = (byte)Temp;
            Temp >>= 8;
            byte Cur = data[i];
            data[i] = (byte)(Cur ^ Prev ^ ((feedback + 3) ^ Next));
            feedback = Cur;
        }
        return data;
    }
}
