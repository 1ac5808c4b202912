// Stand-in for Unity's Object, GameObject, Component and Behaviour: the object model the scripts live in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string ownName = "";

		public string name {
			get => this is Component c ? c.go.ownName : ownName;
			set { if (this is Component c) c.go.ownName = value; else ownName = value; }
		}
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;
		public override int GetHashCode() => id;

		internal static bool Alive(Object o) => (object)o != null && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) {
			if ((object)a == null) return !Alive(b);
			if ((object)b == null) return !Alive(a);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (Alive(obj)) Engine.doomed.Add((obj, Time.t + t)); }
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target) {
			GameObject g = target as GameObject ?? (target as Component)?.go;
			// A child object is not refused here: the root of its hierarchy is marked to be kept,
			// and so is everything under it. Unity keeps only root GameObjects, or components on
			// them, and for anything else logs a warning and does nothing.
			if (Alive(g)) g.transform.root.go.keep = true;
		}
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type type) {
			var list = new List<Object>();
			foreach (GameObject g in Engine.objects)
				if (!g.destroyed && g.activeInHierarchy) {
					if (type.IsInstanceOfType(g)) list.Add(g);
					foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) list.Add(c);
				}
			var all = (Object[])Array.CreateInstance(type, list.Count); // typed, so `as T[]` works as in Unity
			list.CopyTo(all);
			return all;
		}
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, asset, keep;
		/// <summary>
		/// Any string can be assigned as a tag in this stub, unlike Unity, which throws when the
		/// tag has not been defined in the project. FindGameObjectsWithTag then simply compares
		/// strings.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) {
			this.name = name;
			comps.Add(new Transform { go = this });
			Engine.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}
		public Transform transform => (Transform)comps[0];
		public bool activeSelf => self;
		public bool activeInHierarchy {
			get { for (Transform t = transform; (object)t != null; t = t.parentT) if (!t.go.self || t.go.asset) return false; return true; }
		}
		public void SetActive(bool value) {
			if (self == value) return;
			self = value;
			Engine.RefreshTree(transform);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour b) { Engine.behaviours.Add(b); Engine.Refresh(b); }
			return c;
		}
		public T GetComponent<T>() { foreach (Component c in comps) if (c is T t) return t; return default; }
		public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			var list = new List<T>();
			Collect(transform, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool inactive, List<T> list) {
			if (!inactive && !t.go.activeInHierarchy) return;
			list.AddRange(t.go.comps.OfType<T>());
			foreach (Transform c in t.children.ToArray()) Collect(c, inactive, list);
		}

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool any = false;
			foreach (MonoBehaviour b in comps.OfType<MonoBehaviour>().ToArray())
				any |= Messages.Send(b, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) {
			if (name.Contains('/')) {
				string[] parts = name.TrimStart('/').Split('/', 2);
				foreach (GameObject g in Engine.objects)
					if (!g.destroyed && g.transform.parentT == null && g.name == parts[0]) {
						Transform t = g.transform.Find(parts[1]);
						if (t && t.go.activeInHierarchy) return t.go;
					}
				return null;
			}
			return Engine.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();

		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public HingeJoint hingeJoint => GetComponent<HingeJoint>();
		public Renderer renderer => GetComponent<Renderer>();
		public Light light => GetComponent<Light>();
		public Camera camera => GetComponent<Camera>();
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);

		public AudioSource audio => go.audio;
		public Rigidbody rigidbody => go.rigidbody;
		public HingeJoint hingeJoint => go.hingeJoint;
		public Renderer renderer => go.renderer;
		public Light light => go.light;
		public Camera camera => go.camera;
		public Collider collider => go.collider;
		public Animation animation => go.animation;
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get => on;
			set { if (on == value) return; on = value; if (this is MonoBehaviour b) Engine.Refresh(b); }
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public RequireComponent(Type t) { m_Type0 = t; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
