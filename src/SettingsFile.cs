using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal sealed class SettingsFile
{
    public SettingsFile()
    {
    }

    /// <summary>
    /// Reads key and value lines from the settings file in AppConfig.AppPath and throws when the
    /// file is missing. Keys are matched exactly and case-sensitively. Unknown keys are ignored,
    /// and a repeated key ends with its last value. Lines without the separator are skipped.
    /// </summary>
    public static void LoadSettings()
    {
        string path = Path.Combine(AppConfig.AppPath, KeyProvider.GetString(15512719));
        if (!File.Exists(path))
        {
            throw new Exception(KeyProvider.GetString(15512734));
        }
        StreamReader reader = new StreamReader(path);
        try
        {
            while (reader.Peek() >= 0)
            {
                // Trimming first means whitespace-only lines and indented comment lines are
                // skipped too.
                string line = reader.ReadLine().Trim();
                if (line.Length == 0)
                    continue;
                // The marker is compared with the first character only, so only a one-character
                // marker can ever match.
                if (line.Substring(0, 1) == KeyProvider.GetString(15502541))
                    continue;
                if (line.IndexOf(KeyProvider.GetString(15512397)) >= 0)
                {
                    int separator = line.IndexOf(KeyProvider.GetString(15512397));
                    if (separator >= 0)
                    {
                        string key = line.Substring(0, separator).Trim();
                        // Only the first separator splits the line, so the value may itself
                        // contain the separator. The +1 treats the separator as one character.
                        string value = line.Substring(separator + 1).Trim();
                        if (key.Equals(KeyProvider.GetString(15512405)))
                            AppConfig.DbServer = value;
                        else if (key.Equals(KeyProvider.GetString(15512358)))
                            AppConfig.DbName = value;
                        else if (key.Equals(KeyProvider.GetString(15512361)))
                            AppConfig.DbUser = value;
                        else if (key.Equals(KeyProvider.GetString(15512380)))
                            AppConfig.DbPort = value;
                        else if (key.Equals(KeyProvider.GetString(15512335)))
                            AppConfig.DbPassword = CipherHelper.DecryptString(value);
                        else if (key.Equals(KeyProvider.GetString(15512350)))
                            AppConfig.DataPath = value;
                        else if (key.Equals(KeyProvider.GetString(15512557)))
                            AppConfig.ClientVersion = value;
                    }
                }
            }
        }
        finally
        {
            reader.Close();
        }
    }

    /// <summary>
    /// Overwrites the file that LoadSettings reads. Each value line is a fixed prefix plus the
    /// value. To read back, a prefix must be one of the keys LoadSettings checks, followed by the
    /// separator.
    /// </summary>
    public static void SaveSettings()
    {
        string path = Path.Combine(AppConfig.AppPath, KeyProvider.GetString(15512719));
        StreamWriter writer = new StreamWriter(path, false);
        writer.WriteLine(KeyProvider.GetString(15512574));
        writer.WriteLine(KeyProvider.GetString(15512497));
        writer.WriteLine(KeyProvider.GetString(15512574));
        writer.WriteLine(string.Empty);
        writer.WriteLine(KeyProvider.GetString(15512180));
        writer.WriteLine(KeyProvider.GetString(15512096) + AppConfig.ClientVersion);
        writer.WriteLine(string.Empty);
        writer.WriteLine(KeyProvider.GetString(15512126));
        writer.WriteLine(KeyProvider.GetString(15512298) + AppConfig.DbServer);
        writer.WriteLine(KeyProvider.GetString(15512312) + AppConfig.DbName);
        writer.WriteLine(KeyProvider.GetString(15512264) + AppConfig.DbUser);
        writer.WriteLine(KeyProvider.GetString(15512280) + AppConfig.DbPort);
        // EncryptString cannot encode a null string, so DbPassword must be set before saving.
        writer.WriteLine(KeyProvider.GetString(15512232) + CipherHelper.EncryptString(AppConfig.DbPassword));
        writer.WriteLine(string.Empty);
        writer.WriteLine(KeyProvider.GetString(15512196));
        writer.WriteLine(KeyProvider.GetString(15511920) + AppConfig.DataPath);
        writer.WriteLine(string.Empty);
        writer.Close();
    }
}

/// <summary>
/// Every method derives the key and IV from the same fixed passPhrase and salt. The same input
/// therefore always gives the same output, and anything encrypted here decrypts with the matching
/// method.
/// </summary>
internal sealed class CipherHelper
{
    public CipherHelper()
    {
    }

    /// <summary>
    /// Every key and IV below is derived from this value, so changing it makes all stored values
    /// and files undecryptable.
    /// </summary>
    private static string passPhrase = KeyProvider.GetString(15511884);

    public static byte[] EncryptBytes(byte[] data, byte[] key, byte[] iv)
    {
        MemoryStream output = new MemoryStream();
        Rijndael algorithm = Rijndael.Create();
        algorithm.Key = key;
        algorithm.IV = iv;
        CryptoStream crypto = new CryptoStream(output, algorithm.CreateEncryptor(), CryptoStreamMode.Write);
        crypto.Write(data, 0, data.Length);
        // Closing writes the final padded block. MemoryStream.ToArray still works after the stream
        // is closed.
        crypto.Close();
        return output.ToArray();
    }

    public static string EncryptString(string text)
    {
        // UTF-16 bytes; DecryptString decodes with Encoding.Unicode too, and the two must stay the
        // same.
        byte[] data = Encoding.Unicode.GetBytes(text);
        PasswordDeriveBytes derive = new PasswordDeriveBytes(passPhrase, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
        // The 32-byte key is taken first and the IV is the next 16 bytes of the same derivation.
        // Swapping the two calls changes both values.
        byte[] result = EncryptBytes(data, derive.GetBytes(32), derive.GetBytes(16));
        return Convert.ToBase64String(result);
    }

    public static void EncryptFile(string sourcePath, string targetPath)
    {
        FileStream input = new FileStream(sourcePath, FileMode.Open, FileAccess.Read);
        FileStream output = new FileStream(targetPath, FileMode.Create, FileAccess.Write);
        PasswordDeriveBytes derive = new PasswordDeriveBytes(passPhrase, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
        Rijndael algorithm = Rijndael.Create();
        algorithm.Key = derive.GetBytes(32);
        algorithm.IV = derive.GetBytes(16);
        CryptoStream crypto = new CryptoStream(output, algorithm.CreateEncryptor(), CryptoStreamMode.Write);
        int bufferSize = 4096;
        byte[] buffer = new byte[bufferSize];
        int read;
        do
        {
            read = input.Read(buffer, 0, bufferSize);
            // The last pass writes zero bytes, which changes nothing.
            crypto.Write(buffer, 0, read);
        } while (read != 0);
        crypto.Close();
        input.Close();
    }

    public static byte[] DecryptBytes(byte[] data, byte[] key, byte[] iv)
    {
        MemoryStream output = new MemoryStream();
        Rijndael algorithm = Rijndael.Create();
        algorithm.Key = key;
        algorithm.IV = iv;
        CryptoStream crypto = new CryptoStream(output, algorithm.CreateDecryptor(), CryptoStreamMode.Write);
        crypto.Write(data, 0, data.Length);
        // With the wrong key or damaged data the padding check fails here and throws
        // CryptographicException.
        crypto.Close();
        return output.ToArray();
    }

    public static string DecryptString(string text)
    {
        byte[] data = Convert.FromBase64String(text);
        PasswordDeriveBytes derive = new PasswordDeriveBytes(passPhrase, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
        byte[] result = DecryptBytes(data, derive.GetBytes(32), derive.GetBytes(16));
        return Encoding.Unicode.GetString(result);
    }

    /// <summary>
    /// Reverses EncryptBytes output made with the derived key, such as EncryptString's text after
    /// Base64 decoding. It returns bytes, not text.
    /// </summary>
    public static byte[] DecryptBytesDefault(byte[] data)
    {
        PasswordDeriveBytes derive = new PasswordDeriveBytes(passPhrase, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
        return DecryptBytes(data, derive.GetBytes(32), derive.GetBytes(16));
    }

    public static void DecryptFile(string sourcePath, string targetPath)
    {
        FileStream input = new FileStream(sourcePath, FileMode.Open, FileAccess.Read);
        FileStream output = new FileStream(targetPath, FileMode.Create, FileAccess.Write);
        PasswordDeriveBytes derive = new PasswordDeriveBytes(passPhrase, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
        Rijndael algorithm = Rijndael.Create();
        algorithm.Key = derive.GetBytes(32);
        algorithm.IV = derive.GetBytes(16);
        try
        {
            CryptoStream crypto = new CryptoStream(output, algorithm.CreateDecryptor(), CryptoStreamMode.Write);
            int bufferSize = 4096;
            byte[] buffer = new byte[bufferSize];
            int read;
            do
            {
                read = input.Read(buffer, 0, bufferSize);
                crypto.Write(buffer, 0, read);
            } while (read != 0);
            crypto.Close();
        }
        finally
        {
            input.Close();
            // Closing output again after the CryptoStream closed it is allowed. It also covers a
            // CryptoStream that failed partway.
            output.Close();
        }
    }
}
