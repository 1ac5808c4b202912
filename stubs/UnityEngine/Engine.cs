// Stand-in for Unity's native core: object registry, message order, coroutines, destroy, clone and scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	internal static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static int hold, fixedCount;
		internal static bool inFixed;

		// Raises Awake/OnEnable/OnDisable as the behaviour's state now asks
		internal static void Refresh(MonoBehaviour b) {
			if (b.destroyed || hold > 0) return;
			if (!b.awoken && b.go.activeInHierarchy) { b.awoken = true; Messages.Send(b, "Awake"); }
			if (b.destroyed) return;
			bool act = b.go.activeInHierarchy, want = act && b.enabled && b.awoken;
			if (want && !b.onEnabled) { b.onEnabled = true; Messages.Send(b, "OnEnable"); }
			else if (!want && b.onEnabled) { b.onEnabled = false; Messages.Send(b, "OnDisable"); }
			if (!act) StopRoutines(b);
		}
		internal static void RefreshTree(Transform t) {
			if (hold > 0) return;
			foreach (MonoBehaviour b in t.go.GetComponentsInChildren<MonoBehaviour>(true)) Refresh(b);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method) {
			if (routine == null) return null;
			if (!owner.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, method = method };
			routines.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopRoutines(MonoBehaviour b) { foreach (Coroutine c in routines) if (c.owner == b) c.done = true; }
		static void Advance(Coroutine c) {
			bool more = false;
			try { more = c.routine.MoveNext(); } catch (Exception e) { Debug.LogException(e); }
			if (!more) {
				c.done = true;
				foreach (Coroutine p in routines.ToArray()) if (!p.done && p.wait == c) Advance(p); // the waiting parent goes on at once
				return;
			}
			object y = c.routine.Current;
			c.frame = Time.frameCount;
			c.fixedAt = inFixed ? fixedCount : fixedCount + 1;
			if (y is WaitForSeconds w) c.until = Time.t + w.seconds;
			if (y is IEnumerator nested) y = StartRoutine(c.owner, nested, null);
			c.wait = y;
		}
		// Resumes the waiting coroutines whose condition holds; fixedPhase after each fixed step
		internal static void RunRoutines(bool fixedPhase) {
			foreach (Coroutine c in routines.ToArray()) {
				if (c.done) continue;
				if (!Object.Alive(c.owner)) { c.done = true; continue; }
				bool ready = c.wait is WaitForFixedUpdate ? fixedPhase && fixedCount >= c.fixedAt
					: !fixedPhase && Time.frameCount > c.frame && c.wait switch {
						WaitForSeconds _ => Time.t >= c.until - 1e-6,
						WWW www => www.isDone,
						Coroutine n => n.done,
						_ => true,
					};
				if (ready) Advance(c);
			}
			routines.RemoveAll(c => c.done);
		}
		// Sends a per-frame message to every enabled behaviour, starting those not yet started
		internal static void Broadcast(string message) {
			if (message == null) // the frame's start: deepest first, so a parent's Start that hides its children finds them started
				foreach (MonoBehaviour b in behaviours.Where(b => !b.started).OrderByDescending(b => Depth(b.transform)).ToArray())
					if (!b.destroyed && b.onEnabled && !b.started) { b.started = true; Messages.Send(b, "Start"); }
			int n = behaviours.Count;
			for (int i = 0; i < n; i++) {
				MonoBehaviour b = behaviours[i];
				if (b.destroyed || !b.onEnabled) continue;
				if (!b.started) {
					b.started = true;
					Messages.Send(b, "Start");
					if (b.destroyed || !b.onEnabled || message == null) continue;
				}
				if (message != null) Messages.Send(b, message);
			}
		}

		static int Depth(Transform t) { int d = 0; for (; (object)t.parentT != null; t = t.parentT) d++; return d; }

		internal static void DestroyNow(Object o) {
			if (!Object.Alive(o)) return;
			if (o is GameObject g) {
				foreach (Component c in g.comps.Skip(1).ToArray()) Kill(c);
				foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.go);
				g.transform.parentT?.children.Remove(g.transform);
				g.transform.destroyed = g.destroyed = true;
			} else if (o is Transform) {
				Debug.LogError("Destroying the transform component is not allowed.");
			} else if (o is Component c) {
				Kill(c);
				c.go.comps.Remove(c);
			} else o.destroyed = true;
		}
		static void Kill(Component c) {
			if (c is MonoBehaviour b) {
				if (b.onEnabled) { b.onEnabled = false; Messages.Send(b, "OnDisable"); }
				if (b.awoken) Messages.Send(b, "OnDestroy");
				StopRoutines(b);
			}
			c.destroyed = true;
		}
		internal static void EndOfFrame() {
			foreach (var d in doomed.ToArray())
				if (d.at <= Time.t + 1e-6) { doomed.Remove(d); DestroyNow(d.obj); }
			doomed.RemoveAll(d => d.obj.destroyed);
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		internal static void LoadScene(string name, Action builder) {
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && (object)g.transform.parentT == null && !g.keep) DestroyNow(g);
			EndOfFrame();
			Application.level = name;
			hold++;
			try { builder?.Invoke(); } finally { hold--; }
			if (hold == 0) foreach (MonoBehaviour b in behaviours.ToArray()) Refresh(b);
		}
		internal static void Clear() {
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); doomed.Clear(); routines.Clear();
			hold = fixedCount = 0;
			inFixed = false;
		}

		// Instantiate: deep copy of the hierarchy, references into it remapped to the copy
		internal static Object Clone(Object original) {
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			// Only game objects and components can be cloned in this stub. Unity's Instantiate
			// also copies other objects, such as a ScriptableObject, which this stub rejects with
			// NotSupportedException.
			if (src == null) throw new NotSupportedException("Instantiate of " + original.GetType().Name);
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (var kv in map)
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map);
			RefreshTree(copy.transform);
			return map[original];
		}
		static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map) {
			var n = new GameObject(g.name) { self = g.self, tag = g.tag };
			Transform t = n.transform, s = g.transform;
			map[g] = n;
			map[s] = t;
			if (parent) { t.parentT = parent; parent.children.Add(t); }
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			foreach (Component c in g.comps.Skip(1)) {
				var k = (Component)Activator.CreateInstance(c.GetType(), true);
				k.go = n;
				n.comps.Add(k);
				map[c] = k;
				if (k is MonoBehaviour b) behaviours.Add(b);
			}
			foreach (Transform child in s.children) CopyTree(child.go, t, map);
			return n;
		}
		const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		// Scripts copy their serialized fields (as Unity does); built-in components all their state
		static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType) {
				if (t == typeof(MonoBehaviour)) continue;
				bool script = from is MonoBehaviour && t != typeof(Behaviour);
				foreach (FieldInfo f in t.GetFields(Fields)) {
					// Public readonly script fields are copied here too, though Unity does not
					// serialize readonly fields, so a clone can differ from Unity's in them.
					if (script && (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType) || !f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue;
					f.SetValue(to, Map(f.GetValue(from), map));
				}
			}
		}
		static object Map(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : v;
			if (v is Array a) {
				var na = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) na.SetValue(Map(a.GetValue(i), map), i);
				return na;
			}
			Type type = v?.GetType();
			if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				var list = (IList)Activator.CreateInstance(type);
				foreach (object x in (IList)v) list.Add(Map(x, map));
				return list;
			}
			if (type != null && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System")) {
				object copy = Activator.CreateInstance(type, true);
				CopyFields(v, copy, map);
				return copy;
			}
			// Any other reference, such as a Dictionary or a class without [Serializable], comes
			// back as the same instance, so the original and the clone share it. Unity, which does
			// not serialize such a script field, would leave the clone's field as its own
			// initializer set it.
			return v;
		}
	}
}
