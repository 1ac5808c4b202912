// Stand-in for the CryptoPlayerPrefs plugin: strings kept in PlayerPrefs under the MD5 of their key;
// hashSum is the MD5 hex of its input.
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class CryptoPlayerPrefs
{
	public static string hashSum(string s)
	{
		byte[] h = MD5.HashData(Encoding.UTF8.GetBytes(s));
		var sb = new StringBuilder();
		foreach (byte b in h)
			sb.Append(b.ToString("x2"));
		return sb.ToString();
	}

	public static void SetString(string key, string value) { PlayerPrefs.SetString(hashSum(key), value); }
	public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(hashSum(key), defaultValue); }
	public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(hashSum(key)); }
	public static void Save() { PlayerPrefs.Save(); }
}
