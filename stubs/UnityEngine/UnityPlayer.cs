// Stand-in for the Unity player: registers scene builders, loads scenes and steps frames with a fixed time step.
// Not part of Unity's API; the host and the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class UnityPlayer {
	public const float DefaultFrameTime = 0.02f;   // one frame = one fixed step
	public static float FrameTime = DefaultFrameTime;   // a test may make frames slower, as on a slow device
	static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	static string dataPath;
	static double fixedTime;
	public static RuntimePlatform Platform = RuntimePlatform.Android;
	public static SystemLanguage Language = SystemLanguage.English;
	public static string LastOpenedUrl;
	public static bool QuitRequested;
	public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

	// persistentDataPath: set here, else $FRS_DATA_DIR, else a folder under the user's data folder
	public static string DataPath {
		get {
			string env = Environment.GetEnvironmentVariable("FRS_DATA_DIR");
			return dataPath ?? (string.IsNullOrEmpty(env) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "funfair-rides") : env);
		}
		set => dataPath = value;
	}
	// Every live GameObject, active or not, in creation order
	public static IEnumerable<GameObject> Objects => Engine.objects.Where(g => !g.destroyed).ToArray();

	static UnityPlayer() => Reset();

	public static void Reset() {
		Engine.Clear();
		scenes.Clear();
		Time.t = Time.rt = fixedTime = 0;
		Time.frameCount = 0;
		Time.dt = Time.fixedDeltaTime = FrameTime = DefaultFrameTime;
		Time.timeScale = 1;
		Input.Clear();
		Screen.SetResolution(1024, 768, true);
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.dpi = 160;
		SystemInfo.deviceModel = "Android stand-in device";
		Platform = RuntimePlatform.Android;
		Language = SystemLanguage.English;
		LastOpenedUrl = null;
		QuitRequested = false;
		Application.level = "";
		Application.pendingLevel = null;
		AudioListener.volume = 1;
		RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
		UnityEngine.Random.seed = 0;
		PlayerPrefs.Load();
	}

	public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

	// Immediate load: objects not kept are destroyed, the builder runs, then held Awake/OnEnable run
	public static void LoadLevel(string name) {
		Application.pendingLevel = null;
		if (!scenes.TryGetValue(name, out Action builder)) {
			Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return;
		}
		Engine.LoadScene(name, builder);
	}

	// Marks an object as a prefab: it stays out of the scene (no messages, not found) and Instantiate copies it
	public static T Prefab<T>(T obj) where T : UnityEngine.Object {
		GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
		g.asset = true;
		Engine.RefreshTree(g.transform);
		return obj;
	}

	public static void Step(int frames = 1) {
		for (int i = 0; i < frames; i++) {
			Input.BeginFrame();
			Time.frameCount++;
			Time.rt += FrameTime;
			Time.dt = FrameTime * Time.timeScale;
			Time.t += Time.dt;
			double now = Time.t;
			Engine.Broadcast(null);
			while (fixedTime + Time.fixedDeltaTime <= now + 1e-6) {
				fixedTime += Time.fixedDeltaTime;
				Time.t = fixedTime;
				Time.dt = Time.fixedDeltaTime;
				Engine.fixedCount++;
				Engine.inFixed = true;
				Engine.Broadcast("FixedUpdate");
				foreach (GameObject g in Engine.objects.ToArray())
					if (!g.destroyed && g.activeInHierarchy)
						foreach (HingeJoint j in g.GetComponents<HingeJoint>()) j.Step(Time.fixedDeltaTime);
				Contacts.Step();
				Engine.inFixed = false;
				Engine.RunRoutines(true);
			}
			Time.t = now;
			Time.dt = FrameTime * Time.timeScale;
			Engine.Broadcast("Update");
			Engine.RunRoutines(false);
			Engine.Broadcast("LateUpdate");
			Engine.EndOfFrame();
			if (Application.pendingLevel != null) LoadLevel(Application.pendingLevel);
		}
	}
	public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / FrameTime - 1e-4));

	// The app leaving the screen: behaviours hear OnApplicationPause(true), and PlayerPrefs are saved
	public static void Pause() {
		foreach (MonoBehaviour b in Engine.behaviours.ToArray())
			if (!b.destroyed && b.onEnabled) Messages.Send(b, "OnApplicationPause", true);
		PlayerPrefs.Save();
	}

	// Down (and held) during the next frame, up the frame after; KeyCode.Mouse0 is the primary button
	public static void PressKey(KeyCode key) => Input.next.Add(key);

	// A finger at a screen position (pixels from the bottom left): the primary button held from the next frame on, or let go
	public static void Touch(Vector3 position, bool down) {
		Input.mousePosition = position;
		if (down) Input.kept.Add(KeyCode.Mouse0); else Input.kept.Remove(KeyCode.Mouse0);
	}
}
