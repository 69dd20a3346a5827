/// <summary>
/// DES-encrypts and decrypts strings with a fixed key; GetInt also parses the result as an int,
/// throwing on non-numeric text.
/// </summary>
public static class KZEncrypt
{
	const string KEY = "ZIGZAGKZ";

	public static string SetStr(string plain)
	{
		return TSEncrypt.EncryptDES(plain, KEY);
	}

	public static string GetStr(string cipher)
	{
		return TSEncrypt.DecryptDES(cipher, KEY);
	}

	public static int GetInt(string cipher)
	{
		return int.Parse(GetStr(cipher));
	}
}
