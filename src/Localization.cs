/*
 * Answers text lookups through one shared component. Instance reuses a Localization already in the
 * scene, or makes one that is kept across scene loads. The first getString call fills the table
 * for the system language, and later calls, s included, reuse it.
 */
using UnityEngine;
using System.Collections.Generic;

// Texts in the device's language: a key=value table (TextAsset "Localization/<SystemLanguage>"
// under Resources), read once; a missing table or key gives the caller's fallback.
public class Localization : MonoBehaviour
{
	private static Localization _instance;
	private Dictionary<string, string> table;

	public static Localization Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(Localization)) as Localization;
				if (_instance == null) {
					GameObject go = new GameObject("LOCALIZATION");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<Localization>();
				}
			}
			return _instance;
		}
	}

	public string getString(string key, string fallback)
	{
		if (table == null)
			table = load(Application.systemLanguage.ToString());
		string val;
		// A null key gives the fallback without a lookup, since TryGetValue would throw on it.
		return key != null && table.TryGetValue(key, out val) ? val : fallback;
	}

	public string s(string key, string fallback)
	{
		return getString(key, fallback);
	}

	private static Dictionary<string, string> load(string language)
	{
		var res = new Dictionary<string, string>();
		TextAsset asset = Resources.Load("Localization/" + language) as TextAsset;
		if (asset == null)
			return res;
		foreach (string line in asset.text.Split('\n')) {
			int eq = line.IndexOf('=');
			if (eq <= 0 || line.StartsWith("#"))
				continue;
			// Trim drops the surrounding spaces and the \r of a CRLF file, and a literal
			// backslash-n becomes a line break. When a key repeats, its last line wins.
			res[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		return res;
	}
}
