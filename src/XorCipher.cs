/// <summary>
/// Transforms data in place and returns the same array. Each byte is XORed with key[1], a keystream
/// byte and the previous input byte plus 3 (for the first byte, a value from the length and
/// key[1]). The keystream comes from a linear congruential generator seeded from key[0], key[2] and
/// that value, giving two bytes per step. Needs at least three key bytes.
/// </summary>
internal static class XorCipher
{
    public static byte[] ApplyXorStream(byte[] key, byte[] data)
    {
        byte mask = key[1];
        int len = data.Length;
        byte feedback = (byte)(len + 11 ^ mask + 7);
        uint seed = (((uint)key[0] | ((uint)key[2] << 8)) + ((uint)feedback << 3));
        uint keystream = 0;
        for (int i = 0; i < len; i++)
        {
            if ((i & 0x01) == 0)
            {
                seed = (seed * 214013) + 2531011;
                keystream = (seed >> 0x10);
            }
            byte keyByte = (byte)keystream;
            keystream >>= 8;
            byte input = data[i];
            data[i] = (byte)(input ^ mask ^ ((feedback + 3) ^ keyByte));
            feedback = input;
        }
        return data;
    }
}
