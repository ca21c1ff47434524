using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// DES-CBC with PKCS7 padding and Base64 text for data saved on the device. The 8-character key
/// the caller gives is both the key and the IV.
/// </summary>
public class StringEncryption
{
    public static string EncryptDES(string encryptString, string encryptKey)
    {
        try
        {
            byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey);
            byte[] inputBuffer = Encoding.UTF8.GetBytes(encryptString);
            using (var provider = new DESCryptoServiceProvider())
            {
                using (var stream = new MemoryStream())
                using (var stream2 = new CryptoStream(stream, provider.CreateEncryptor(rgbKey, rgbKey), CryptoStreamMode.Write))
                {
                    stream2.Write(inputBuffer, 0, inputBuffer.Length);
                    stream2.FlushFinalBlock();
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
        }
        catch (Exception exception)
        {
            UnityEngine.Debug.LogError(string.Format("StringEncryption::EncryptDES: {0}", exception.ToString()));
            return encryptString;
        }
    }

    /// <summary>
    /// Empty text (a key never saved) comes back empty; text that does not decrypt comes back as
    /// it is.
    /// </summary>
    public static string DecryptDES(string decryptString, string decryptKey)
    {
        if (string.IsNullOrEmpty(decryptString))
        {
            return decryptString;
        }
        try
        {
            byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey);
            byte[] inputBuffer = Convert.FromBase64String(decryptString);
            using (var provider = new DESCryptoServiceProvider())
            {
                using (var stream = new MemoryStream())
                using (var stream2 = new CryptoStream(stream, provider.CreateDecryptor(rgbKey, rgbKey), CryptoStreamMode.Write))
                {
                    stream2.Write(inputBuffer, 0, inputBuffer.Length);
                    stream2.FlushFinalBlock();
                    return Encoding.UTF8.GetString(stream.ToArray());
                }
            }
        }
        catch (Exception exception)
        {
            UnityEngine.Debug.LogError(string.Format("StringEncryption::DecryptDES: {0}", exception.ToString()));
            return decryptString;
        }
    }
}
