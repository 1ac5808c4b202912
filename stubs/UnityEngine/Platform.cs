// Stand-in for Unity's platform services: Time, Screen, SystemInfo, Input, PlayerPrefs, Application, Debug, WWW, Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		internal static double t, rt;
		internal static float dt = UnityPlayer.DefaultFrameTime;
		public static float time => (float)t;
		public static float deltaTime => dt;
		public static float fixedDeltaTime { get; set; } = UnityPlayer.DefaultFrameTime;
		public static float timeScale { get; set; } = 1;
		public static float realtimeSinceStartup => (float)rt;
		public static int frameCount { get; internal set; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }
	public struct Resolution { public int width, height; }

	public static class Screen {
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
		public static float dpi { get; internal set; } = 160;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static Resolution currentResolution => new Resolution { width = width, height = height };
		/// <summary>
		/// Only the stored width and height change; the fullscreen argument is ignored, whereas
		/// Unity also switches the player into or out of full-screen mode.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class SystemInfo {
		public static string deviceModel { get; internal set; }
	}

	public enum KeyCode {
		None = 0, Escape = 27, Mouse0 = 323, Mouse1, Mouse2
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Input {
		internal static readonly HashSet<KeyCode> next = new HashSet<KeyCode>(), kept = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
		// A pressed key is held for one frame and up the frame after; a kept key is held until let go
		internal static void BeginFrame() {
			up.Clear();
			up.UnionWith(held);
			held.Clear();
			held.UnionWith(next);
			held.UnionWith(kept);
			up.ExceptWith(held);
			next.Clear();
		}
		internal static void Clear() { next.Clear(); kept.Clear(); up.Clear(); held.Clear(); mousePosition = Vector3.zero; }
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKey(KeyCode k) => held.Contains(k);
		public static bool GetKeyUp(KeyCode k) => up.Contains(k);
		public static bool GetMouseButton(int b) => GetKey(KeyCode.Mouse0 + b);
		public static bool GetMouseButtonUp(int b) => GetKeyUp(KeyCode.Mouse0 + b);
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		/// <summary>
		/// Prefs live in a tab-separated text file under UnityPlayer.DataPath, unlike Unity, which
		/// keeps them in each platform's own store, such as the registry on Windows.
		/// </summary>
		static string File => Path.Combine(UnityPlayer.DataPath, "playerprefs.txt");
		static readonly CultureInfo C = CultureInfo.InvariantCulture;
		static PlayerPrefs() => Load();

		// One line per key: type, escaped key, escaped value
		internal static void Load() {
			prefs.Clear();
			if (!System.IO.File.Exists(File)) return;
			foreach (string line in System.IO.File.ReadAllLines(File)) {
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
				prefs[k] = p[0] == "i" ? int.Parse(v, C) : p[0] == "f" ? float.Parse(v, C) : (object)v;
			}
		}
		public static void Save() {
			Directory.CreateDirectory(UnityPlayer.DataPath);
			System.IO.File.WriteAllLines(File, prefs.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, C))));
		}
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteKey(string key) => prefs.Remove(key);
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value ?? "";
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WP8Player }
	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, Unknown
	}

	public static class Application {
		internal static string level = "", pendingLevel;
		public static string persistentDataPath { get { Directory.CreateDirectory(UnityPlayer.DataPath); return UnityPlayer.DataPath; } }
		public static RuntimePlatform platform => UnityPlayer.Platform;
		public static SystemLanguage systemLanguage => UnityPlayer.Language;
		public static string loadedLevelName => level;
		// Loads at the end of the frame, as Unity does
		public static void LoadLevel(string name) => pendingLevel = name;
		/// <summary>
		/// The URL is only logged and recorded in UnityPlayer.LastOpenedUrl, whereas Unity hands it
		/// to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); UnityPlayer.LastOpenedUrl = url; }
		/// <summary>
		/// Prefs are saved and a flag is set, but nothing stops, whereas Unity shuts the player
		/// down.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); PlayerPrefs.Save(); UnityPlayer.QuitRequested = true; }
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
	}

	public static class Gizmos {
		public static Color color { get; set; }
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the ray in the scene view.
		/// </summary>
		public static void DrawRay(Vector3 from, Vector3 direction) { }
	}

	// Reads file:// URLs at once; there is no network
	public class WWW {
		public string error { get; }
		/// <summary>
		/// Always true from construction, whereas Unity's stays false until the download has
		/// finished.
		/// </summary>
		public bool isDone => true;
		public WWW(string url) {
			if (!url.StartsWith("file://")) { error = "No network access: " + url; return; }
			try { System.IO.File.ReadAllBytes(Uri.UnescapeDataString(url.Substring(7))); } catch (Exception e) { error = e.Message; }
		}
		/// <summary>
		/// The version is ignored and nothing is cached, unlike Unity, which keeps downloaded
		/// bundles in a cache keyed by version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
	}

	public class TextAsset : Object {
		public string text => System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
		public byte[] bytes { get; internal set; }
	}

	public static class Resources {
		// A TextAsset from any file named path.* under UnityPlayer.ResourcesPath
		public static Object Load(string path) {
			string dir = Path.Combine(UnityPlayer.ResourcesPath, Path.GetDirectoryName(path) ?? ""), file = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			string hit = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == file);
			return hit == null ? null : new TextAsset { name = file, bytes = System.IO.File.ReadAllBytes(hit) };
		}
		/// <summary>
		/// Does nothing and returns nothing, whereas Unity unloads assets no longer referenced and
		/// returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}
}
