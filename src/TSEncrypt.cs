/*
 * Provides DES string encryption and decryption with Base64 text as the cipher form, plus two MD5
 * hex digests. EncryptDES and DecryptDES reverse each other when given the same key, since both
 * take the key from its first eight characters and use the same shared IV array.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class TSEncrypt
{
    private static byte[] Keys = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

    public static string EncryptDES(string encryptString, string encryptKey)
    {
        // Substring throws if the key is shorter than eight characters; characters past the eighth
        // are ignored.
        byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
        byte[] rgbIV = Keys;

        byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);

        DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();

        MemoryStream mStream = new MemoryStream();

        CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);

        cStream.Write(inputByteArray, 0, inputByteArray.Length);

        // FlushFinalBlock writes the padded last block; without it the end of the input would be
        // missing from the output.
        cStream.FlushFinalBlock();

        cStream.Close();

        return Convert.ToBase64String(mStream.ToArray());
    }

    public static string DecryptDES(string decryptString, string decryptKey)
    {
        byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
        byte[] rgbIV = Keys;

        byte[] inputByteArray = Convert.FromBase64String(decryptString);

        DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();

        MemoryStream mStream = new MemoryStream();

        CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);

        cStream.Write(inputByteArray, 0, inputByteArray.Length);

        cStream.FlushFinalBlock();

        cStream.Close();

        return Encoding.UTF8.GetString(mStream.ToArray());
    }

    /// <summary>
    /// 32位字符串md5
    /// </summary>
    public string GetMD5_32(string s, string _input_charset)
	{
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] t = md5.ComputeHash(Encoding.GetEncoding(_input_charset).GetBytes(s));
		StringBuilder builder = new StringBuilder(32);
		for (int i = 0; i < t.Length; i++)
		{
			// Each byte becomes two lowercase hex digits, so 0x0A gives "0a" and the digest is 32
			// characters.
			builder.Append(t[i].ToString("x").PadLeft(2, '0'));
		}
		return builder.ToString();
	}

    /// <summary>
    /// 16位字符串md5
    /// </summary>
    public static string GetMD5_16(string ConvertString)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // Takes hash bytes 4 to 11 as dash-separated uppercase hex, so removing the dashes leaves
        // 16 uppercase characters; input is read with Encoding.Default, not a named charset.
        string t2 = BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(ConvertString)), 4, 8);
        t2 = t2.Replace("-", "");
        return t2;
    }
}
