// Stand-in for GoKit's Go: the tween runner, a MonoBehaviour on a DontDestroyOnLoad object made on demand, advancing tweens each frame.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour {
	static Go runner;
	List<AbstractGoTween> tweens = new List<AbstractGoTween>();

	static Go Runner {
		get {
			if (runner == null) {
				GameObject go = new GameObject("GoKit");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<Go>();
			}
			return runner;
		}
	}

	public static GoTween to(object target, float duration, GoTweenConfig config) {
		GoTween tween = new GoTween(target, duration, config);
		addTween(tween);
		return tween;
	}

	public static void addTween(AbstractGoTween tween) {
		if (!Runner.tweens.Contains(tween)) {
			Runner.tweens.Add(tween);
		}
	}

	// Drops the target's tweens where they stand, without completing them.
	public static void killAllTweensWithTarget(object target) {
		if (runner != null) {
			runner.tweens.RemoveAll(t => t.target == target);
		}
	}

	void Update() {
		foreach (AbstractGoTween t in tweens.ToArray()) {
			if (!tweens.Contains(t)) {
				continue;
			}
			Object o = t.target as Object;
			if ((t.target is Object && o == null) || (t.update(Time.deltaTime) && t.autoRemoveOnComplete && !t.running)) {
				tweens.Remove(t);
			}
		}
	}
}
