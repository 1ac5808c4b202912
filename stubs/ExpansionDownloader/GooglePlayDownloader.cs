// Stand-in for the Google Play expansion file downloader plugin (GooglePlayDownloader). The
// expansion folder is "obb" under persistentDataPath; FetchOBB stands in for the store's download
// by placing the main OBB file there.
using System.IO;
using UnityEngine;

public class GooglePlayDownloader
{
	public static string GetExpansionFilePath()
	{
		return Path.Combine(Application.persistentDataPath, "obb");
	}

	public static string GetMainOBBPath(string expansionFilePath) { return find(expansionFilePath, "main.*.obb"); }
	public static string GetPatchOBBPath(string expansionFilePath) { return find(expansionFilePath, "patch.*.obb"); }

	public static void FetchOBB()
	{
		string dir = GetExpansionFilePath();
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "main.1.game.obb"), "expansion stand-in");
		Debug.Log("GooglePlayDownloader: main OBB placed in " + dir);
	}

	static string find(string dir, string pattern)
	{
		if (dir == null || !Directory.Exists(dir))
			return null;
		string[] files = Directory.GetFiles(dir, pattern);
		return files.Length > 0 ? files[0] : null;
	}
}
