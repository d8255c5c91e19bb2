using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES-256 of the save file. The key is made from the ten parts that CommonData.MakePart keeps in
/// PlayerPrefs, so each install has its own key.
/// </summary>
public static class CommonAES
{
	public const int PART_IDX_MAX = 10;
	/// <summary>
	/// Exclusive upper bound of a part; each part is one byte of the key's seed, 1 to 255.
	/// </summary>
	public const int PART_STR_MAX = 256;

	private const int IV_SIZE = 16;

	/// <summary>
	/// The key text: the ten parts, in order.
	/// </summary>
	public static string AESExam()
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < PART_IDX_MAX; i++) {
			sb.Append(CommonData.GetPart(i)).Append('.');
		}
		return sb.ToString();
	}

	/// <summary>
	/// Base64 of a random IV followed by the AES-256-CBC cipher text of the UTF-8 text. The 256-bit
	/// key is the SHA-256 of the key text.
	/// </summary>
	public static string AESEncrypt256(string text, string key)
	{
		using (Aes aes = Aes.Create()) {
			aes.Key = KeyBytes(key);
			aes.GenerateIV();
			byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
			byte[] all = new byte[IV_SIZE + cipher.Length];
			aes.IV.CopyTo(all, 0);
			cipher.CopyTo(all, IV_SIZE);
			return Convert.ToBase64String(all);
		}
	}

	/// <summary>
	/// The exact inverse of AESEncrypt256; another key fails with a CryptographicException or gives
	/// other text.
	/// </summary>
	public static string AESDecrypt256(string text, string key)
	{
		byte[] all = Convert.FromBase64String(text);
		using (Aes aes = Aes.Create()) {
			aes.Key = KeyBytes(key);
			byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(all, IV_SIZE, all.Length - IV_SIZE), new ReadOnlySpan<byte>(all, 0, IV_SIZE));
			return Encoding.UTF8.GetString(plain);
		}
	}

	private static byte[] KeyBytes(string key)
	{
		return SHA256.HashData(Encoding.UTF8.GetBytes(key));
	}
}
