/*
 * Provides static helpers for scrambling bytes, hashing strings and encrypting text: an in-place
 * XOR over a whole buffer, a per-index XOR that touches only some positions, an uppercase hex MD5
 * digest, and a DES round trip between text and Base64. No state is kept between calls. EncryptDES
 * and DecryptDES undo each other only while desKeys_ and desIV_ stay the same.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

public class CCComTools : object
{
    private static string desIV_ = "DES_IV_0";
    private static string desKeys_ = "DES_KEY0";

    private const byte key = (byte)1;
    private const int samkey = 1;
    private const int sampitch = 11;
    private const int samkeysize = 100;

    /// <summary>
    /// XORs every byte with key in place, so running it twice on the same buffer restores the data;
    /// an empty array is left as it is.
    /// </summary>
    public static void Encypt(ref byte[] targetData)
    {
        int fileLength = targetData.Length;
        for (int iter = 0; iter < fileLength; ++iter)
        {
            targetData[iter] = System.Convert.ToByte((byte)(targetData[iter] ^ CCComTools.key));
        }
    }

    /// <summary>
    /// Only ids that are multiples of sampitch and not above samkeysize change; ids 0, 11, 22 and
    /// so on up to 99 are XORed, while 100 (remainder 1) and 101 (over the limit) come back
    /// unchanged.
    /// </summary>
    public static byte getSamKeyValue(byte v, int id)
    {
        if (id > samkeysize)
            return v;

        if (id % sampitch != 0)
            return v;

        return (byte)(v ^ CCComTools.key);
    }

    public static string GetMD5(string myString)
    {
        MD5CryptoServiceProvider fromData = new MD5CryptoServiceProvider();
        byte[] toData = System.Text.Encoding.UTF8.GetBytes(myString);
        byte[] targetData = fromData.ComputeHash(toData);

        // Starts as null, but string concatenation treats null as empty, so the 16 hash bytes
        // always give 32 hex characters, even for an empty input.
        string byte2String = null;
        for (int iter = 0; iter < targetData.Length; ++iter)
        {
            byte2String += targetData[iter].ToString("x2");
        }
        return byte2String.ToUpper();
    }

    public static string EncryptDES(string encryptString)
    {
        try
        {
            // DES needs an 8-byte key and IV; with any other UTF-8 length the encryptor throws,
            // and the catch below returns the input unchanged.
            byte[] rgbKey = Encoding.UTF8.GetBytes(desKeys_);
            byte[] rgbIV = Encoding.UTF8.GetBytes(desIV_);
            byte[] inputBuffer = Encoding.UTF8.GetBytes(encryptString);

            using (var provider = new DESCryptoServiceProvider())
            {
                using (var stream = new MemoryStream())
                using (var cryptoStream = new CryptoStream(stream, provider.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write))
                {
                    cryptoStream.Write(inputBuffer, 0, inputBuffer.Length);
                    // FlushFinalBlock writes the padded last block, and reading stream.ToArray()
                    // before it would leave that block out.
                    cryptoStream.FlushFinalBlock();
                    string encrypted = Convert.ToBase64String(stream.ToArray());
                    cryptoStream.Close();
                    stream.Close();
                    return encrypted;
                }
            }
        }
        catch (Exception exception)
        {
            UnityEngine.Debug.LogError(string.Format("CCComTools::EncryptDES: {0}", exception.ToString()));
            return encryptString;
        }
    }

    public static string DecryptDES(string decryptString)
    {
        try
        {
            byte[] rgbKey = Encoding.UTF8.GetBytes(desKeys_);
            byte[] rgbIV = Encoding.UTF8.GetBytes(desIV_);
            // Bad Base64 or bad padding throws here or at FlushFinalBlock; it is logged and the
            // input string comes back unchanged, so a failed decrypt returns the ciphertext
            // instead of throwing.
            byte[] inputBuffer = Convert.FromBase64String(decryptString);

            using (var provider = new DESCryptoServiceProvider())
            {
                using (var stream = new MemoryStream())
                using (var cryptoStream = new CryptoStream(stream, provider.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write))
                {
                    cryptoStream.Write(inputBuffer, 0, inputBuffer.Length);
                    cryptoStream.FlushFinalBlock();
                    string decryptOver = Encoding.UTF8.GetString(stream.ToArray());
                    cryptoStream.Close();
                    stream.Close();
                    return decryptOver;
                }
            }
        }
        catch (Exception exception)
        {
            UnityEngine.Debug.LogError(string.Format("CCComTools::DecryptDES: {0}", exception.ToString()));
            return decryptString;
        }
    }
}
