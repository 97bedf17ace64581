/*
 * Encrypts and decrypts files, byte arrays and Base64 strings with DES in ECB mode, using one
 * fixed 8-byte key and zero padding. Each method builds its own provider and transform, so calls
 * share no state. The file methods read the whole input into memory and close it. They then
 * transform it in one TransformFinalBlock call and create or overwrite the output. The decrypting
 * paths pass their output through DesCipher.StripPadding, because zero padding is not removed on
 * decryption.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

internal sealed class DesCrypto
{
    public static void DecryptFile(string inFile, string outFile)
    {
        FileStream fs = null;
        try
        {
            // These settings must match the encrypt side exactly; changing the key, mode or
            // padding makes earlier output unreadable.
            DESCryptoServiceProvider desc = new DESCryptoServiceProvider()
            {
                Key = Encoding.UTF8.GetBytes("uff9?!7^"),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.Zeros
            };

            ICryptoTransform ct = desc.CreateDecryptor();

            // Buka file
            fs = new FileStream(inFile, FileMode.Open, FileAccess.Read);
            // The whole file is buffered, and the cast to int assumes the file is smaller than 2
            // GB.
            int len = (int)fs.Length;
            byte[] data = new byte[len];
            int readCount = 0, offset = 0;
            // Read may return fewer bytes than asked for, so the loop advances offset until Read
            // returns 0.
            while ((readCount = fs.Read(data, offset, len - offset)) > 0)
            {
                offset += readCount;
            }
            fs.Close();

            // Decrypt
            byte[] decryptedData = DesCipher.StripPadding(ct.TransformFinalBlock(data, 0, data.Length));

            // FileMode.Create overwrites an existing output file; the input stream was already
            // closed above.
            fs = new FileStream(outFile, FileMode.Create, FileAccess.Write);
            fs.Write(decryptedData, 0, decryptedData.Length);
            fs.Close();
        }
        catch (Exception) { if (fs != null) fs.Close(); throw; }
    }

    public static void EncryptFile(string inFile, string outFile)
    {
        FileStream fs = null;
        try
        {
            DESCryptoServiceProvider desc = new DESCryptoServiceProvider()
            {
                Key = Encoding.UTF8.GetBytes("uff9?!7^"),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.Zeros
            };

            ICryptoTransform ct = desc.CreateEncryptor();

            // Buka file
            fs = new FileStream(inFile, FileMode.Open, FileAccess.Read);
            int len = (int)fs.Length;
            byte[] data = new byte[len];
            int readCount = 0, offset = 0;
            while ((readCount = fs.Read(data, offset, len - offset)) > 0)
            {
                offset += readCount;
            }
            fs.Close();

            // Encrypt
            byte[] encryptedData = ct.TransformFinalBlock(data, 0, data.Length);

            // The output length is the input length rounded up to a multiple of 8, so 13 input
            // bytes become 16.
            fs = new FileStream(outFile, FileMode.Create, FileAccess.Write);
            fs.Write(encryptedData, 0, encryptedData.Length);
            fs.Close();
        }
        catch (Exception) { if (fs != null) fs.Close(); throw; }
    }

    public static string EncryptString(string strData)
    {
        DESCryptoServiceProvider desc = new DESCryptoServiceProvider();

        desc.Key = Encoding.UTF8.GetBytes("uff9?!7^");
        desc.Mode = CipherMode.ECB;
        desc.Padding = PaddingMode.Zeros;

        ICryptoTransform ct = desc.CreateEncryptor();

        byte[] inData = Encoding.UTF8.GetBytes(strData);

        // Example: a 5-byte UTF-8 string pads to 8 cipher bytes, which Base64 encodes as 12
        // characters.
        return Convert.ToBase64String(ct.TransformFinalBlock(inData, 0, inData.Length));
    }

    public static byte[] EncryptBytes(byte[] inData)
    {
        DESCryptoServiceProvider desc = new DESCryptoServiceProvider();

        desc.Key = Encoding.UTF8.GetBytes("uff9?!7^");
        desc.Mode = CipherMode.ECB;
        desc.Padding = PaddingMode.Zeros;

        ICryptoTransform ct = desc.CreateEncryptor();

        // Unlike the string form, this returns the raw cipher bytes with no Base64 step.
        return ct.TransformFinalBlock(inData, 0, inData.Length);
    }

    public static string DecryptString(string strData)
    {
        DESCryptoServiceProvider desc = new DESCryptoServiceProvider();

        desc.Key = Encoding.UTF8.GetBytes("uff9?!7^");
        desc.Mode = CipherMode.ECB;
        desc.Padding = PaddingMode.Zeros;

        ICryptoTransform ct = desc.CreateDecryptor();

        // The input must be Base64 text such as EncryptString produces; malformed Base64 makes
        // FromBase64String throw FormatException.
        byte[] inData = Convert.FromBase64String(strData);
        return Encoding.UTF8.GetString(DesCipher.StripPadding(ct.TransformFinalBlock(inData, 0, inData.Length)));
    }

    public static byte[] DecryptBytes(byte[] inData)
    {
        DESCryptoServiceProvider desc = new DESCryptoServiceProvider();

        desc.Key = Encoding.UTF8.GetBytes("uff9?!7^");
        desc.Mode = CipherMode.ECB;
        desc.Padding = PaddingMode.Zeros;

        ICryptoTransform ct = desc.CreateDecryptor();

        // The input should be a whole number of 8-byte blocks, as EncryptBytes produces.
        return DesCipher.StripPadding(ct.TransformFinalBlock(inData, 0, inData.Length));
    }
}
