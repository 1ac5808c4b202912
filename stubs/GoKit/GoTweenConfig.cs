// Stand-in for GoKit's GoTweenConfig: which properties a tween moves (absolute or relative end values), its delay, ease and completion handler.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// This stub config has no setIterations or loop type, nor GoKit's generic property methods such as
/// vector3Prop, so a tween built from it plays through once.
/// </summary>
public class GoTweenConfig {
	internal float delay;
	internal GoEaseType easeType = GoEaseType.Linear;
	internal Action<AbstractGoTween> complete;
	// Each entry takes the target's start value and gives the setter for an eased factor.
	internal List<Func<object, Action<float>>> properties = new List<Func<object, Action<float>>>();

	public GoTweenConfig setDelay(float seconds) {
		delay = seconds;
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType type) {
		easeType = type;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> handler) {
		complete += handler;
		return this;
	}

	public GoTweenConfig scale(Vector3 end, bool isRelative = false) {
		return Add(t => V(((Transform) t).localScale), (t, v) => ((Transform) t).localScale = V(v), V(end), isRelative);
	}

	public GoTweenConfig position(Vector3 end, bool isRelative = false) {
		return Add(t => V(((Transform) t).position), (t, v) => ((Transform) t).position = V(v), V(end), isRelative);
	}

	public GoTweenConfig localPosition(Vector3 end, bool isRelative = false) {
		return Add(t => V(((Transform) t).localPosition), (t, v) => ((Transform) t).localPosition = V(v), V(end), isRelative);
	}

	public GoTweenConfig localEulerAngles(Vector3 end, bool isRelative = false) {
		return Add(t => V(((Transform) t).localEulerAngles), (t, v) => ((Transform) t).localEulerAngles = V(v), V(end), isRelative);
	}

	public GoTweenConfig floatProp(string name, float end, bool isRelative = false) {
		return Add(t => new[] { (float) Get(t, name) }, (t, v) => Set(t, name, v[0]), new[] { end }, isRelative);
	}

	public GoTweenConfig colorProp(string name, Color end, bool isRelative = false) {
		return Add(t => C((Color) Get(t, name)), (t, v) => Set(t, name, new Color(v[0], v[1], v[2], v[3])), C(end), isRelative);
	}

	GoTweenConfig Add(Func<object, float[]> get, Action<object, float[]> set, float[] end, bool isRelative) {
		properties.Add(target => {
			float[] a = get(target), b = new float[a.Length], v = new float[a.Length];
			for (int i = 0; i < a.Length; i++) {
				b[i] = isRelative ? a[i] + end[i] : end[i];
			}
			return f => {
				for (int i = 0; i < a.Length; i++) {
					v[i] = a[i] + (b[i] - a[i]) * f;
				}
				set(target, v);
			};
		});
		return this;
	}

	static float[] V(Vector3 v) {
		return new[] { v.x, v.y, v.z };
	}

	static Vector3 V(float[] v) {
		return new Vector3(v[0], v[1], v[2]);
	}

	static float[] C(Color c) {
		return new[] { c.r, c.g, c.b, c.a };
	}

	const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	static object Get(object target, string name) {
		PropertyInfo p = target.GetType().GetProperty(name, Flags);
		return p != null ? p.GetValue(target) : target.GetType().GetField(name, Flags).GetValue(target);
	}

	static void Set(object target, string name, object value) {
		PropertyInfo p = target.GetType().GetProperty(name, Flags);
		if (p != null) {
			p.SetValue(target, value);
		} else {
			target.GetType().GetField(name, Flags).SetValue(target, value);
		}
	}
}
