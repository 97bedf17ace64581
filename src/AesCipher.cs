using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

internal sealed class AesCipher
{
    #region Fields

    private static string password = "@!NG@S!(BG";
    #endregion Fields

    #region AES ENCRYPT STANDARD

    /// <summary>
    /// Enkripsi menggunakan Rijndael / Rijndael (Advanced Encryption Standard)
    /// </summary>
    public static byte[] EncryptBytesWithKey(byte[] src, byte[] key, byte[] initalizationVector)
    {
        //set up stream to recieve result of operation
        MemoryStream output = new MemoryStream();
        //Setup the encryption algorithm 
        Rijndael algorithm = Rijndael.Create();
        algorithm.Key = key;
        algorithm.IV = initalizationVector;

        // encrypt
        CryptoStream encryptedStream =
           new CryptoStream(output, algorithm.CreateEncryptor(), CryptoStreamMode.Write);
        // write buffer and close stream
        encryptedStream.Write(src, 0, src.Length);
        encryptedStream.Close();

        //create a buffer and dump the stream into it
        byte[] buffer = output.ToArray();

        return buffer;
    }

    public static string EncryptText(string s)
    {
        //buffer that will be store the source and destination
        byte[] src = Encoding.Unicode.GetBytes(s);

        byte[] salt = new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c };
        //key generator based on shared secret and salt
        PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, salt);
        //encrypt
        byte[] dest = EncryptBytesWithKey(src, pdb.GetBytes(32), pdb.GetBytes(16));

        return Convert.ToBase64String(dest);
    }

    public static void EncryptFile(string inFile, string outFile)
    {
        //setup input stream
        FileStream input = new FileStream(inFile, FileMode.Open, FileAccess.Read);

        //setup outputstream
        FileStream output = new FileStream(outFile, FileMode.Create, FileAccess.Write);

        //key generator based on shared secret and salt
        byte[] salt = new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c };
        PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, salt);

        //setup algorithm and keys
        Rijndael algorithm = Rijndael.Create();
        algorithm.Key = pdb.GetBytes(32); //256 bit key
        algorithm.IV = pdb.GetBytes(16); //128 bit iv

        //setup encryption stream
        CryptoStream encryptedStream =
           new CryptoStream(output, algorithm.CreateEncryptor(), CryptoStreamMode.Write);

        //pump the data through the encryption stream
        int bufferLen = 4096;
        byte[] buffer = new byte[bufferLen];
        int bytesRead;

        do
        {
            bytesRead = input.Read(buffer, 0, bufferLen);
            encryptedStream.Write(buffer, 0, bytesRead);

        } while (bytesRead != 0);

        //close up
        encryptedStream.Close();
        input.Close();
    }
    #endregion AES ENCRYPT STANDARD


    #region AES DECRYPT STANDARD

    /// <summary>
    /// Dekrip menggunakan Rijndael / Rijndael (Advanced Encryption Standard)
    /// </summary>
    public static byte[] DecryptBytesWithKey(byte[] src, byte[] key, byte[] initalizationVector)
    {
        //set up stream to recieve result of operation
        MemoryStream output = new MemoryStream();
        //Setup the decryption algorithm 
        Rijndael algorithm = Rijndael.Create();
        algorithm.Key = key;
        algorithm.IV = initalizationVector;

        //decrypt
        CryptoStream decryptedStream =
           new CryptoStream(output, algorithm.CreateDecryptor(), CryptoStreamMode.Write);
        // write buffer and close stream
        decryptedStream.Write(src, 0, src.Length);
        decryptedStream.Close();

        //create buffer and dump the stream into it
        byte[] buffer = output.ToArray();

        return buffer;
    }

    public static string DecryptText(string s)
    {
        //buffer that will be store the source and destination
        byte[] src = Convert.FromBase64String(s);

        //key generator based on shared secret and salt
        byte[] salt = new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c };
        PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, salt);
        //decrypt
        byte[] dest = DecryptBytesWithKey(src, pdb.GetBytes(32), pdb.GetBytes(16));

        return Encoding.Unicode.GetString(dest);
    }

    public static byte[] DecryptBytes(byte[] s)
    {
        //key generator based on shared secret and salt
        byte[] salt = new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c };
        PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, salt);
        //decrypt
        byte[] dest = DecryptBytesWithKey(s, pdb.GetBytes(32), pdb.GetBytes(16));

        return dest;
    }

    public static void DecryptFile(string inFile, string outFile)
    {
        //setup input stream
        FileStream input = new FileStream(inFile, FileMode.Open, FileAccess.Read);

        //setup outputstream
        FileStream output = new FileStream(outFile, FileMode.Create, FileAccess.Write);

        //key generator based on shared secret and salt
        byte[] salt = new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c };
        PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, salt);

        //setup algorithm and keys
        Rijndael algorithm = Rijndael.Create();
        algorithm.Key = pdb.GetBytes(32); //256 bit key
        algorithm.IV = pdb.GetBytes(16); //128 bit iv

        try
        {
            //setup decryption stream
            CryptoStream encryptedStream =
               new CryptoStream(output, algorithm.CreateDecryptor(), CryptoStreamMode.Write);

            //pump the data through the decryption stream
            int bufferLen = 4096;
            byte[] buffer = new byte[bufferLen];
            int bytesRead;

            do
            {
                bytesRead = input.Read(buffer, 0, bufferLen);
                encryptedStream.Write(buffer, 0, bytesRead);
            } while (bytesRead != 0);

            //close up
            encryptedStream.Close();
        }
        finally
        {
            // a corrupt or wrongly keyed file throws on close: both files are released all the same
            input.Close();
            output.Close();
        }
    }
    #endregion AES DECRYPT STANDARD
}
