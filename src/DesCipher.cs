using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using App.Resources;

/// <summary>
/// Encodes the table argument that the lobby hands to a table process, and decodes it there: DES
/// (CBC, PKCS7 padding) over the UTF-8 text, carried as Base64. Both processes take the key and the
/// IV from the same StringTable entries, each cut or zero-padded to DES's 8 bytes, so they agree.
/// </summary>
public class DesCipher
{
    private readonly byte[] key;
    private readonly byte[] iv;

    public DesCipher()
    {
        key = ToBlock(StringTable.GetDesCipherKey());
        iv = ToBlock(StringTable.GetDesCipherIv());
    }

    public string Encrypt(string text)
    {
        using (DES des = DES.Create())
        using (ICryptoTransform encryptor = des.CreateEncryptor(key, iv))
        using (MemoryStream output = new MemoryStream())
        {
            using (CryptoStream stream = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                stream.Write(plain, 0, plain.Length);
            }
            return Convert.ToBase64String(output.ToArray());
        }
    }

    public string Decrypt(string text)
    {
        using (DES des = DES.Create())
        using (ICryptoTransform decryptor = des.CreateDecryptor(key, iv))
        using (MemoryStream input = new MemoryStream(Convert.FromBase64String(text)))
        using (CryptoStream stream = new CryptoStream(input, decryptor, CryptoStreamMode.Read))
        using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }

    /// <summary>
    /// The first 8 bytes of the UTF-8 text, zero-padded when it is shorter.
    /// </summary>
    private static byte[] ToBlock(string value)
    {
        byte[] block = new byte[8];
        byte[] bytes = Encoding.UTF8.GetBytes(value);
        Array.Copy(bytes, block, Math.Min(bytes.Length, block.Length));
        return block;
    }
}
