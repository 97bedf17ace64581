using System.Security.Cryptography;
using System.Text;

internal sealed class Md5Hasher {
    public Md5Hasher() { }

    /// <summary>
    /// Creates a hash of a string using MD5 algorithm.
    /// </summary>
    /// <returns>The hash of the source string.</returns>
    /// <param name="source">The source string.</param>
    public static string ComputeMd5Hex(string source) {
        MD5 md5 = MD5.Create();
        // ASCII encoding turns characters above 127 into '?', so strings that differ only in such
        // characters hash alike. A null source throws.
        byte[] data = Encoding.ASCII.GetBytes(source);
        byte[] hash = md5.ComputeHash(data);

        StringBuilder builder = new StringBuilder();

        for(int i = 0; i < hash.Length; i++) {
            // Each of the 16 hash bytes is appended in order, using the shared format string.
            builder.Append(hash[i].ToString(StringResources.bin(206011873)));
        }

        return builder.ToString();
    }
}
