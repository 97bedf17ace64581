using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// Objek fungsi untuk enkripsi (Encrypting) dan dekripsi (Decrypting) string
/// dan seluruh jenis file menggunakan algoritma DES. 
/// </summary>
internal sealed class DesCipher
{
    /// <summary>
    /// Mendekripsikan file yang dienkripsi dengan DES
    /// </summary>
    /// <param name="file">File yang sudah dienkripsi</param>
    /// <param name="output">Output dari file
    /// yang sudah didekripsi</param>
    public static void DecryptFile(String file, String output)
    {
        System.IO.FileStream fsInput = null;
        try
        {
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            DES.Key = Encoding.UTF8.GetBytes(KeyProvider.GetKey(15511998));
            DES.Mode = CipherMode.ECB;
            DES.Padding = PaddingMode.Zeros;
            ICryptoTransform DESDecrypt = DES.CreateDecryptor();
            fsInput = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            int data = (int)fsInput.Length;
            byte[] buffer = new byte[data];
            int num = 0;
            int r;
            while ((r = fsInput.Read(buffer, num, data - num)) > 0)
            {
                num += r;
            }

            fsInput.Close();
            byte[] readBlock = DESDecrypt.TransformFinalBlock(buffer, 0, buffer.Length);
            fsInput = new System.IO.FileStream(output, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fsInput.Write(readBlock, 0, readBlock.Length);
            fsInput.Close();
        }
        catch (Exception)
        {
            if (fsInput != null)
            {
                fsInput.Close();
            }

            throw;
        }
    }

    /// <summary>
    /// Mengenkripsi file dengan DES
    /// </summary>
    /// <param name="file">File yang ingin dienkripsi</param>
    /// <param name="output">Output dari file
    /// yang telah dienkripsi</param>
    public static void EncryptFile(String file, String output)
    {
        System.IO.FileStream fsInput = null;
        try
        {
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            DES.Key = Encoding.UTF8.GetBytes(KeyProvider.GetKey(15511998));
            DES.Mode = CipherMode.ECB;
            DES.Padding = PaddingMode.Zeros;
            ICryptoTransform desencrypt = DES.CreateEncryptor();
            fsInput = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            int data = (int)fsInput.Length;
            byte[] buffer = new byte[data];
            int num = 0;
            int r;
            while ((r = fsInput.Read(buffer, num, data - num)) > 0)
            {
                num += r;
            }

            fsInput.Close();
            byte[] b = desencrypt.TransformFinalBlock(buffer, 0, buffer.Length);
            fsInput = new System.IO.FileStream(output, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fsInput.Write(b, 0, b.Length);
            fsInput.Close();
        }
        catch (Exception)
        {
            if (fsInput != null)
            {
                fsInput.Close();
            }

            throw;
        }
    }

    /// <summary>
    /// Mengenkripsi string
    /// </summary>
    /// <param name="s">String yang ingin dienkripsi</param>
    /// <returns>String hasil dari enkripsi</returns>
    public static String EncryptString(String s)
    {
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        DES.Key = Encoding.UTF8.GetBytes(KeyProvider.GetKey(15511998));
        DES.Mode = CipherMode.ECB;
        DES.Padding = PaddingMode.Zeros;
        ICryptoTransform desencrypt = DES.CreateEncryptor();
        byte[] data = Encoding.UTF8.GetBytes(s);
        return Convert.ToBase64String(desencrypt.TransformFinalBlock(data, 0, data.Length));
    }

    /// <summary>
    /// Mengenkripsi byte
    /// </summary>
    /// <param name="arr">Data byte yang ingin dienkripsi</param>
    /// <returns>Data byte hasil enkripsi</returns>
    public static byte[] EncryptBytes(byte[] arr)
    {
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        DES.Key = Encoding.UTF8.GetBytes(KeyProvider.GetKey(15511998));
        DES.Mode = CipherMode.ECB;
        DES.Padding = PaddingMode.Zeros;
        ICryptoTransform desencrypt = DES.CreateEncryptor();
        return desencrypt.TransformFinalBlock(arr, 0, arr.Length);
    }

    /// <summary>
    /// Mendekripsikan string
    /// </summary>
    /// <param name="s">String yang sudah dienkripsi</param>
    /// <returns>String hasil dekripsi</returns>
    public static String DecryptString(String s)
    {
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        DES.Key = Encoding.UTF8.GetBytes(KeyProvider.GetKey(15511998));
        DES.Mode = CipherMode.ECB;
        DES.Padding = PaddingMode.Zeros;
        ICryptoTransform desenc = DES.CreateDecryptor();
        byte[] data = Convert.FromBase64String(s);
        return Encoding.UTF8.GetString(desenc.TransformFinalBlock(data, 0, data.Length));
    }

    /// <summary>
    /// Mendekripsikan data byte
    /// </summary>
    /// <param name="arr">Data byte yang sudah dienkripsi</param>
    /// <returns>Data byte hasil dekripsi</returns>
    public static byte[] DecryptBytes(byte[] arr)
    {
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        DES.Key = Encoding.UTF8.GetBytes(KeyProvider.GetKey(15511998));
        DES.Mode = CipherMode.ECB;
        DES.Padding = PaddingMode.Zeros;
        ICryptoTransform desenc = DES.CreateDecryptor();
        return desenc.TransformFinalBlock(arr, 0, arr.Length);
    }
}
