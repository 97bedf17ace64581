/// <summary>
/// XORs data in place with a keystream from a linear congruential generator seeded by key bytes 0
/// and 2 and the data length, chaining each original input byte into the next output; the key needs
/// at least three bytes.
/// </summary>
internal static class ByteStreamCipher
{
    public static byte[] ApplyKeystream(byte[] key, byte[] data)
    {
        byte mask = key[1];
        int length = data.Length;
        byte feedback = (byte)((mask + 7) ^ (length + 11));

        uint codeKey = (uint)key[0] | ((uint)key[2] << 8);
        codeKey = (codeKey + ((uint)feedback << 3));

        ushort low = 0;
        for (int i = 0; i < length; i++)
        {
            // Each generator step feeds two positions: the even index takes the low byte of bits
            // 16–31, the following odd index takes the high byte.
            if ((i & 1) == 0)
            {
                codeKey *= 0x343fd;
                codeKey += 0x269ec3;

                low = (ushort)(codeKey >> 16);
            }

            byte keyByte = (byte)low;
            low >>= 8;

            byte input = data[i];

            data[i] = (byte)(input ^ ((feedback + 3) ^ mask) ^ keyByte);

            feedback = input;
        }
        return data;
    }
}
