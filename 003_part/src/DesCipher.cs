using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// Objek fungsi untuk enkripsi (Encrypting) dan dekripsi (Decrypting) string
/// dan seluruh jenis file menggunakan algoritma DES. 
/// </summary>
internal sealed partial class DesCipher
{
}
