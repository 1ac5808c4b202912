/*
 * Base of the tests: each starts from a clean engine (objects, time, prefs in a new temp
 * persistentDataPath) with the host's scene builders registered.
 */
using System.IO;
using UnityEngine;

public abstract class SceneTest {
	protected SceneTest() {
		UnityPlayer.DataPath = Path.Combine(Path.GetTempPath(), "frs-test-" + Path.GetRandomFileName());
		UnityPlayer.Reset();
		Scenes.Register();
	}

	// Loads a scene the way the game does, and lets its first frames run.
	protected static void Load(string scene) {
		Application.LoadLevel(scene);
		UnityPlayer.Step(3);
	}

	protected static T Get<T>() where T : Object {
		return Object.FindObjectOfType(typeof(T)) as T;
	}
}
