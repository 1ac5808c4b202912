// Stand-in for Unity's rendering and audio components: they keep their state and draw or sound nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class Camera : Behaviour {
		public float fieldOfView { get; set; } = 60;
		public float orthographicSize { get; set; } = 5;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		// Enabled cameras on active objects, in creation order
		public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
	}

	public class Light : Behaviour {
		public Color color { get; set; } = Color.white;
	}

	public class AudioListener : Behaviour {
		public static float volume { get; set; } = 1;
	}

	public class AudioClip : Object {
		public float length { get; private set; }
		/// <summary>
		/// Only the name and the length in seconds are kept, and channels and stream are ignored;
		/// for example 44100 samples at 22050 Hz give a length of 2.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	// Plays nothing: isPlaying holds from Play until Stop or, unless looping, the clip's length at its pitch
	public class AudioSource : Behaviour {
		bool playing;
		double endAt;
		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying => playing && (loop || clip == null || Time.t < endAt);
		public void Play() {
			playing = true;
			endAt = clip == null ? 0 : Time.t + clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f);
		}
		public void Stop() => playing = false;
	}

	public class Shader : Object {
		static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
		public static Shader Find(string name) {
			// Any name gives a shader, created on first request and reused after, unlike Unity,
			// which returns null for a shader it cannot find.
			if (!known.TryGetValue(name, out Shader s)) known[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture {
		/// <summary>
		/// Width and height are ignored, and the texture holds no pixels.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material : Object {
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; name = shader ? shader.name : ""; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public bool HasProperty(string n) => props.ContainsKey(n);
		public void SetColor(string n, Color c) => props[n] = c;
		public Color GetColor(string n) => props.TryGetValue(n, out object v) && v is Color c ? c : Color.white;
		public void SetTexture(string n, Texture t) => props[n] = t;
		public Texture GetTexture(string n) => props.TryGetValue(n, out object v) ? v as Texture : null;
		public void SetFloat(string n, float f) => props[n] = f;
	}

	public class Renderer : Component {
		Material[] mats = new Material[0];
		public bool enabled { get; set; } = true;
		// World box of a unit mesh centred on the object, sized by its scale (rotation ignored)
		public Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
		public Material material { get => mats.FirstOrDefault(); set => mats = value == null ? new Material[0] : new[] { value }; }
		public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])(value ?? new Material[0]).Clone(); }
	}
	public class MeshRenderer : Renderer { }

	public class ParticleEmitter : Component {
		public bool emit { get; set; } = true;
	}

	public class Animation : Behaviour {
		public WrapMode wrapMode { get; set; }
		/// <summary>
		/// Returns true without playing anything, whereas Unity returns false when there is no clip
		/// of that name.
		/// </summary>
		public bool Play(string animation) => true;
	}

	public static class RenderSettings {
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1);
	}
}
