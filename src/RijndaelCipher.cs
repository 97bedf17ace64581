using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Every method uses the static cipher, encryptor and decryptor fields, so one call's key and IV
/// can affect another.
/// </summary>
internal sealed class RijndaelCipher {
    public RijndaelCipher() { }

    #region Private Methods

    /// <summary>
    /// Sync Initiation.
    /// </summary>
    /// <param name="secretKey">Secret key.</param>
    /// <param name="secretKeyIv">Secret key for InitializationVector.</param>
    private static void InitializeCipher(string secretKey, string secretKeyIv) {
        //initiate MD5CryptoServiceProvider object on current secretKey
        MD5 md5 = new MD5CryptoServiceProvider();

        //initiate cryptor
        cipher = new RijndaelManaged();
        // CBC with PKCS7 pads the output up to the next multiple of 16, so 20 plain bytes become
        // 32 and 16 become 32.
        cipher.Mode = CipherMode.CBC;
        cipher.Padding = PaddingMode.PKCS7;
        // MD5 always gives 16 bytes, so a secret key of any length yields a 128-bit key.
        cipher.Key = md5.ComputeHash(Encoding.ASCII.GetBytes(secretKey));
        // The IV must encode to exactly one block, which is 16 ASCII bytes at the default block
        // size, or this assignment throws.
        cipher.IV = Encoding.ASCII.GetBytes(secretKeyIv);

        //reset syncronized objects
        encryptor = cipher.CreateEncryptor();
        decryptor = cipher.CreateDecryptor();
        initialized = false;
    }

    #endregion Private Methods

    #region Public Methods

    /// <summary>
    /// Encrypt an array of byte.
    /// </summary>
    /// <param name="plainBytes">Plain bytes</param>
    /// <param name="secretKey">Secret key.</param>
    /// <param name="secretKeyIv">Secret key for InitializationVector.</param>
    public static byte[] EncryptBytes(byte[] plainBytes, string secretKey, string secretKeyIv) {
        if(!initialized) InitializeCipher(secretKey, secretKeyIv);
        return encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
    }

    /// <summary>
    /// Encrypt a string.
    /// </summary>
    /// <param name="plainText">Plain string.</param>
    /// <param name="secretKey">Secret key.</param>
    /// <param name="secretKeyIv">Secret key for InitializationVector.</param>
    public static string EncryptString(string plainText, string secretKey, string secretKeyIv) {
        if(!initialized) InitializeCipher(secretKey, secretKeyIv);
        byte[] data = Encoding.ASCII.GetBytes(plainText);
        data = encryptor.TransformFinalBlock(data, 0, data.Length);
        return Convert.ToBase64String(data);
    }

    /// <summary>
    /// Decrypt an array of byte.
    /// </summary>
    /// <param name="cipherBytes">Chiper bytes.</param>
    /// <param name="secretKey">Secret key.</param>
    /// <param name="secretKeyIv">Secret key for InitializationVector.</param>
    public static byte[] DecryptBytes(byte[] cipherBytes, string secretKey, string secretKeyIv) {
        if(!initialized) InitializeCipher(secretKey, secretKeyIv);
        return decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
    }

    /// <summary>
    /// Decrypt a string.
    /// </summary>
    /// <param name="cipherText">Chiper string.</param>
    /// <param name="secretKey">Secret key.</param>
    /// <param name="secretKeyIv">Secret key for InitializationVector.</param>
    public static string DecryptString(string cipherText, string secretKey, string secretKeyIv) {
        if(!initialized) InitializeCipher(secretKey, secretKeyIv);

        // The input must be valid Base64, as produced by EncryptString.
        byte[] data = Convert.FromBase64String(cipherText);
        // A wrong key, a wrong IV or truncated input usually surfaces here as a padding
        // CryptographicException.
        data = decryptor.TransformFinalBlock(data, 0, data.Length);
        return Encoding.ASCII.GetString(data);
    }

    /// <summary>
    /// Encrypt a file and place it into target file.
    /// </summary>
    /// <param name="sourceFile">Source file.</param>
    /// <param name="targetFile">Target file to save encryption result.</param>
    /// <param name="secretKey">Secret key.</param>
    /// <param name="secretKeyIv">Secret key for InitializationVector.</param>
    public static void EncryptFile(string sourceFile, string targetFile, string secretKey, string secretKeyIv) {
        if(!initialized) InitializeCipher(secretKey, secretKeyIv);
        FileStream stream = null;
        try {
            stream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read);

            // The whole file is held in memory, so its length must fit in an int.
            int length = (int) stream.Length;
            byte[] buffer = new byte[length];
            int count;
            // Read may return fewer bytes than asked for, so the loop runs until the buffer is
            // full or the stream ends.
            int offset = 0;
            while ((count = stream.Read(buffer, offset, length - offset)) > 0) offset += count;
            // The source is closed before the target is opened, so both paths may be the same
            // file. FileMode.Create truncates it only after it has been read.
            stream.Close();
            byte[] result = encryptor.TransformFinalBlock(buffer, 0, buffer.Length);

            stream = new FileStream(targetFile, FileMode.Create, FileAccess.Write);
            stream.Write(result, 0, result.Length);
            stream.Close();
        } catch (Exception) {
            // This closes whichever stream was open when the failure happened, and throw keeps the
            // original stack trace.
            if(stream != null) stream.Close();
            throw;
        }
    }

    /// <summary>
    /// Decrypt an encrypted file and place it into target file.
    /// </summary>
    /// <param name="sourceFile">Source file.</param>
    /// <param name="targetFile">Target file to save decryption result.</param>
    /// <param name="secretKey">Secret key.</param>
    /// <param name="secretKeyIv">Secret key for InitializationVector.</param>
    public static void DecryptFile(string sourceFile, string targetFile, string secretKey, string secretKeyIv) {
        if(!initialized) InitializeCipher(secretKey, secretKeyIv);
        FileStream stream = null;
        try {
            stream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read);

            int length = (int) stream.Length;
            byte[] buffer = new byte[length];
            int count;
            int offset = 0;
            while ((count = stream.Read(buffer, offset, length - offset)) > 0) offset += count;
            stream.Close();
            // The source must be whole output of EncryptFile made with the same key and IV.
            byte[] result = decryptor.TransformFinalBlock(buffer, 0, buffer.Length);

            stream = new FileStream(targetFile, FileMode.Create, FileAccess.Write);
            stream.Write(result, 0, result.Length);
            stream.Close();
        } catch (Exception) {
            if(stream != null) stream.Close();
            throw;
        }
    }

    /// <summary>
    /// Creates a hash of a string using MD5 algorithm.
    /// </summary>
    /// <returns>The hash hexadecimal characters.</returns>
    /// <param name="srcString">The source string.</param>
    public static string ComputeHashLower(string srcString) {
        byte[] data = Encoding.ASCII.GetBytes(srcString);
        byte[] hash = new MD5CryptoServiceProvider().ComputeHash(data);

        StringBuilder builder = new StringBuilder();
        foreach (byte value in hash) {
            // ToLower forces lowercase output whatever case the format string yields.
            builder.Append(value.ToString(StringResources.bin(206011873)).ToLower());
        }

        return builder.ToString();
    }

    #endregion Public Methods

    #region Private Fields

    //======================= [ objects ] ===================================
    //===== CRYPT =====
    //system crypt objects
    private static Rijndael cipher = null;

    //2 main crypt objects
    private static ICryptoTransform encryptor = null;
    private static ICryptoTransform decryptor = null;

    private static bool initialized = false;//sync initiation

    #endregion Private Fields
}
