/// <summary>
/// Encrypts and decrypts strings, byte arrays and whole files with Rijndael, using the shared
/// Passphrase field and a fixed salt. Each passphrase-based method builds a fresh
/// PasswordDeriveBytes and takes 32 bytes for the key and then 16 for the IV, so every method gets
/// the same key and IV pair. Text is encoded as UTF-16 and carried as Base64. The byte-array pair
/// does the actual cipher work; the file methods stream through a 4096-byte buffer instead of
/// loading the whole file.
/// </summary>
internal sealed class CryptoHelper
{
    /// <summary>
    /// The one secret all passphrase-based methods derive from; data encrypted under one value only
    /// decrypts under that same value and the same salt.
    /// </summary>
    private static string Passphrase = "ENCRYPTION_PASSPHRASE_PLACEHOLDER";
    /// <summary>
    /// Runs the whole input through an encrypting CryptoStream into memory; Rijndael defaults to
    /// CBC with PKCS7 padding and a 16-byte block, so the IV must be 16 bytes and the key 16, 24 or
    /// 32.
    /// </summary>
    public static byte[] EncryptBytesWithKey(byte[] data, byte[] key, byte[] iv)
    {
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        System.Security.Cryptography.Rijndael rijndael = System.Security.Cryptography.Rijndael.Create();
        rijndael.Key = key;
        rijndael.IV = iv;
        System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, rijndael.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
        cryptoStream.Write(data, 0, data.Length);
        // Close writes the final padded block, so ToArray must come after it or the last block is
        // missing.
        cryptoStream.Close();
        return memoryStream.ToArray();
    }
    public static string EncryptString(string text)
    {
        // UTF-16 gives two bytes per character, so "abc" becomes 6 bytes, which padding turns into
        // one 16-byte block.
        byte[] plainBytes = System.Text.Encoding.Unicode.GetBytes(text);
        System.Security.Cryptography.PasswordDeriveBytes deriveBytes = new System.Security.Cryptography.PasswordDeriveBytes(Passphrase, new byte[]{
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        });
        // GetBytes continues the same derived stream, so the IV is the 16 bytes after the key;
        // decryption must ask in the same order, key first.
        byte[] encrypted = EncryptBytesWithKey(plainBytes, deriveBytes.GetBytes(32), deriveBytes.GetBytes(16));
        // For the "abc" case the 16 cipher bytes become a 24-character Base64 string.
        return System.Convert.ToBase64String(encrypted);
    }
    public static void EncryptFile(string inputPath, string outputPath)
    {
        System.IO.FileStream input = new System.IO.FileStream(inputPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        System.IO.FileStream output = new System.IO.FileStream(outputPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
        System.Security.Cryptography.PasswordDeriveBytes deriveBytes = new System.Security.Cryptography.PasswordDeriveBytes(Passphrase, new byte[]{
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        });
        System.Security.Cryptography.Rijndael rijndael = System.Security.Cryptography.Rijndael.Create();
        rijndael.Key = deriveBytes.GetBytes(32);
        rijndael.IV = deriveBytes.GetBytes(16);
        System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(output, rijndael.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
        int bufferSize = 4096;
        byte[] buffer = new byte[bufferSize];
        int bytesRead;
        // The last pass reads 0 bytes and writes nothing, which ends the loop; a 4096-byte file is
        // read once in full, then once empty, and comes out as 4112 bytes because PKCS7 adds a
        // whole block.
        do
        {
            bytesRead = input.Read(buffer, 0, bufferSize);
            cryptoStream.Write(buffer, 0, bytesRead);
        }
        while (bytesRead != 0);
        // Closing the CryptoStream flushes the padding block and also closes the output FileStream
        // under it.
        cryptoStream.Close();
        input.Close();
    }
    /// <summary>
    /// Mirror of EncryptBytesWithKey; a wrong key or damaged data usually shows up as a padding
    /// error thrown from Close.
    /// </summary>
    public static byte[] DecryptBytesWithKey(byte[] data, byte[] key, byte[] iv)
    {
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        System.Security.Cryptography.Rijndael rijndael = System.Security.Cryptography.Rijndael.Create();
        rijndael.Key = key;
        rijndael.IV = iv;
        System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, rijndael.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
        cryptoStream.Write(data, 0, data.Length);
        cryptoStream.Close();
        return memoryStream.ToArray();
    }
    public static string DecryptString(string text)
    {
        // Throws FormatException if the text is not valid Base64.
        byte[] cipherBytes = System.Convert.FromBase64String(text);
        System.Security.Cryptography.PasswordDeriveBytes deriveBytes = new System.Security.Cryptography.PasswordDeriveBytes(Passphrase, new byte[]{
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        });
        byte[] decrypted = DecryptBytesWithKey(cipherBytes, deriveBytes.GetBytes(32), deriveBytes.GetBytes(16));
        return System.Text.Encoding.Unicode.GetString(decrypted);
    }
    /// <summary>
    /// Same key and IV as EncryptFile, so it can decrypt the contents of such a file once read into
    /// memory.
    /// </summary>
    public static byte[] DecryptBytes(byte[] data)
    {
        System.Security.Cryptography.PasswordDeriveBytes deriveBytes = new System.Security.Cryptography.PasswordDeriveBytes(Passphrase, new byte[]{
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        });
        return DecryptBytesWithKey(data, deriveBytes.GetBytes(32), deriveBytes.GetBytes(16));
    }
    public static void DecryptFile(string inputPath, string outputPath)
    {
        System.IO.FileStream input = new System.IO.FileStream(inputPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        System.IO.FileStream output = new System.IO.FileStream(outputPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
        System.Security.Cryptography.PasswordDeriveBytes deriveBytes = new System.Security.Cryptography.PasswordDeriveBytes(Passphrase, new byte[]{
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        });
        System.Security.Cryptography.Rijndael rijndael = System.Security.Cryptography.Rijndael.Create();
        rijndael.Key = deriveBytes.GetBytes(32);
        rijndael.IV = deriveBytes.GetBytes(16);
        // Decryptor in write mode: cipher bytes go in and plain bytes land in the output file.
        System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(output, rijndael.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
        int bufferSize = 4096;
        byte[] buffer = new byte[bufferSize];
        int bytesRead;
        try
        {
            do
            {
                bytesRead = input.Read(buffer, 0, bufferSize);
                cryptoStream.Write(buffer, 0, bytesRead);
            }
            while (bytesRead != 0);
            cryptoStream.Close();
        }
        finally
        {
            // A wrong key or a corrupt file makes the close above throw; both files are let go.
            input.Close();
            output.Close();
        }
    }
}
