using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

/// <summary>
/// Objek fungsi untuk enkripsi (Encrypting) dan dekripsi (Decrypting) string
/// dan seluruh jenis file menggunakan algoritma DES. 
/// </summary>
internal sealed class DesCipher
{
    #region Standard

    /// <summary>
    /// The whole file is held in memory at once.
    /// </summary>
    public static void DecryptFile(string sourceFile, string destFile)
    {
        FileStream fs = null;

        try
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = Encoding.UTF8.GetBytes("KeyToKey");
            des.Mode = CipherMode.ECB;
            // Decryption must use this same key, mode and padding as EncryptFile, or the output
            // will not match the original.
            des.Padding = PaddingMode.Zeros;
            ICryptoTransform desdecrypt = des.CreateDecryptor();


            fs = new FileStream(sourceFile, FileMode.Open, FileAccess.Read);
            int length = (int)fs.Length;
            byte[] crypt = new byte[length];
            int offset = 0, read;
            // Read may return fewer bytes than asked, so the loop keeps going until the buffer is
            // full or the stream ends.
            while ((read = fs.Read(crypt, offset, length - offset)) > 0)
            {
                offset += read;
            }

            // The source is closed before the destination opens, so both may be the same path.
            fs.Close();

            // Decrypting throws when the length is not a multiple of 8. The catch below closes the
            // stream and rethrows.
            byte[] plain = StripPadding(desdecrypt.TransformFinalBlock(crypt, 0, crypt.Length));

            fs = new FileStream(destFile, FileMode.Create, FileAccess.Write);
            fs.Write(plain, 0, plain.Length);
            fs.Close();
        }
        catch (Exception)
        {
            if (fs != null) fs.Close();
            throw;
        }
    }

    public static void EncryptFile(string sourceFile, string destFile)
    {
        FileStream fs = null;

        try
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = Encoding.UTF8.GetBytes("KeyToKey");
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.Zeros;
            ICryptoTransform desencrypt = des.CreateEncryptor();

            fs = new FileStream(sourceFile, FileMode.Open, FileAccess.Read);
            int length = (int)fs.Length;
            byte[] plain = new byte[length];
            int offset = 0, read;
            while ((read = fs.Read(plain, offset, length - offset)) > 0)
            {
                offset += read;
            }

            fs.Close();

            // Zero padding rounds the output up to a multiple of 8: 13 bytes give 16. An exact
            // multiple of 8 gets no extra block.
            byte[] crypt = desencrypt.TransformFinalBlock(plain, 0, plain.Length);

            fs = new FileStream(destFile, FileMode.Create, FileAccess.Write);
            fs.Write(crypt, 0, crypt.Length);
            fs.Close();
        }
        catch (Exception)
        {
            if (fs != null) fs.Close();
            throw;
        }
    }

    #endregion Standard

    #region Base64

    public static String EncryptString(String s)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Key = Encoding.UTF8.GetBytes("KeyToKey");
        des.Mode = CipherMode.ECB;
        des.Padding = PaddingMode.Zeros;
        ICryptoTransform desencrypt = des.CreateEncryptor();

        // Encrypts the UTF-8 bytes and returns Base64, which is the form DecryptString expects.
        byte[] plainBytes = Encoding.UTF8.GetBytes(s);
        byte[] b = desencrypt.TransformFinalBlock(plainBytes, 0, plainBytes.Length);

        return System.Convert.ToBase64String(b);
    }

    public static byte[] EncryptBytes(byte[] src)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Key = Encoding.UTF8.GetBytes("KeyToKey");
        des.Mode = CipherMode.ECB;
        des.Padding = PaddingMode.Zeros;
        ICryptoTransform desencrypt = des.CreateEncryptor();

        byte[] b = desencrypt.TransformFinalBlock(src, 0, src.Length);

        return b;
    }

    public static String DecryptString(String s)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Key = Encoding.UTF8.GetBytes("KeyToKey");
        des.Mode = CipherMode.ECB;
        des.Padding = PaddingMode.Zeros;
        ICryptoTransform desdecrypt = des.CreateDecryptor();

        // Text that is not Base64 throws FormatException.
        byte[] cipherText = System.Convert.FromBase64String(s);
        byte[] b = StripPadding(desdecrypt.TransformFinalBlock(cipherText, 0, cipherText.Length));

        return Encoding.UTF8.GetString(b);
    }

    public static byte[] DecryptBytes(byte[] src)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        des.Key = Encoding.UTF8.GetBytes("KeyToKey");
        des.Mode = CipherMode.ECB;
        des.Padding = PaddingMode.Zeros;
        ICryptoTransform desdecrypt = des.CreateDecryptor();

        byte[] b = StripPadding(desdecrypt.TransformFinalBlock(src, 0, src.Length));

        return b;
    }

    // Zero padding fills the last block with up to seven zero bytes; they are not part of the data.
    internal static byte[] StripPadding(byte[] b)
    {
        int length = b.Length;
        while (length > 0 && b.Length - length < 7 && b[length - 1] == 0) length--;
        Array.Resize(ref b, length);
        return b;
    }
    #endregion Base64
}
