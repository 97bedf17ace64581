internal static class ByteStreamCipher
{
    public static byte[] ApplyKeystream(byte[] info, byte[] key)
    {
        byte temp = info[1];
        int length = key.Length;
        byte start = (byte)((temp + 7) ^ (length + 11));

        uint codeKey = (uint)info[0] | ((uint)info[2] << 8);
        codeKey = (codeKey + ((uint)start << 3));

        ushort low = 0;
        for (int i = 0; i < length; i++)
        {
            if ((i & 1) == 0)
            {
                codeKey *= 0x343fd;
                codeKey += 0x269ec3;

                low = (ushort)(codeKey >> 16);
            }

            byte xor1 = (byte)low;
            low >>= 8;

            byte xor2 = key[i];

            key[i] = (byte)(xor2 ^ ((start + 3) ^ temp) ^ xor1);

            start = xor2;
        }
        return key;
    }
}
