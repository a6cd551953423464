// Stand-in for Unity's engine components and assets (Renderer, Material, Texture2D, Collider,
// Camera, AudioSource, ParticleSystem, Animation, Sprite): only the members the scripts and the
// host call, doing the bookkeeping Unity would do for them. Nothing is drawn or heard.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Sprite : Object { }

	public class Material : Object {
		Dictionary<string, object> properties = new Dictionary<string, object>();

		public Vector2 mainTextureOffset;

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
		public void SetColor(string propertyName, Color value) { properties[propertyName] = value; }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }

		public Texture GetTexture(string propertyName) { return Get(propertyName, (Texture)null); }
		// Unset colours are white, as a new material's are in Unity.
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }

		T Get<T>(string propertyName, T otherwise) {
			object value;
			return properties.TryGetValue(propertyName, out value) ? (T)value : otherwise;
		}

		public override string ToString() {
			string offset = mainTextureOffset.x != 0f || mainTextureOffset.y != 0f ? " offset " + mainTextureOffset : "";
			return name + offset + " {" + string.Join(", ", properties.OrderBy(p => p.Key).Select(p => p.Key + "=" + (p.Value is float ? ((float)p.Value).ToString(CultureInfo.InvariantCulture) : p.Value))) + "}";
		}
	}

	public class Renderer : Component {
		Material[] list = { new Material() };

		public bool enabled = true;
		public Material material { get { return list[0]; } set { list[0] = value; } }
		public Material[] materials { get { return (Material[])list.Clone(); } set { list = (Material[])value.Clone(); } }
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class Collider : Component {
		public bool enabled = true;
	}

	public class Camera : Component {
		public static Camera[] allCameras {
			get { return GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Camera>()).ToArray(); }
		}
	}

	// Plays from awake until stopped.
	public class AudioSource : Component {
		public bool playOnAwake = true;
		bool playing;

		public bool isPlaying { get { return playing; } }

		/// <summary>
		/// Unity's AudioSource plays on awake only when a clip is set, and stops at the clip's end.
		/// This stub has no clip, so isPlaying stays true until Stop.
		/// </summary>
		void Awake() { playing = playOnAwake; }

		public void Stop() { playing = false; }
	}

	// Its time runs from Play; a looping system wraps, any other stops at its duration.
	public class ParticleSystem : Component {
		public bool playOnAwake = true;
		public bool loop;
		public float duration = 5f;
		public float emissionRate = 10f;
		public Color startColor = Color.white;
		public float time;
		bool playing;

		public bool isPlaying { get { return playing; } }

		void Awake() { if (playOnAwake) Play(); }

		public void Play() {
			if (!playing) time = 0f;
			playing = true;
		}

		public void Stop() { playing = false; }

		void LateUpdate() {
			if (!playing) return;
			time += Time.deltaTime;
			if (time < duration) return;
			if (loop) time %= duration;
			else { time = duration; playing = false; }
		}
	}

	public class AnimationClip : Object {
		public float length = 1f;
	}

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float weight;
		public float time;

		public float length { get { return clip.length; } }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }

		public static implicit operator bool(AnimationState state) { return state != null; }
	}

	// A clip plays until its length runs out; Sample records the pose of the enabled clips.
	public class Animation : Component {
		List<AnimationState> states = new List<AnimationState>();

		public string pose;

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public void AddClip(AnimationClip clip, string newName) {
			states.Add(new AnimationState { name = newName, clip = clip });
		}

		public bool Play(string animation) {
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState s in states) s.enabled = s == state;
			return true;
		}

		public void Stop() {
			foreach (AnimationState s in states) {
				s.enabled = false;
				s.time = 0f;
			}
		}

		/// <summary>
		/// Unity's Sample applies the enabled clips' pose to the transforms. This stub only writes
		/// the pose string, a field Unity's Animation lacks.
		/// </summary>
		public void Sample() {
			pose = string.Join(", ", states.Where(s => s.enabled).Select(s => s.name + " at " + s.time.ToString("0.###", CultureInfo.InvariantCulture) + "s"));
		}

		/// <summary>
		/// Clips never loop here, and a finished clip keeps its time. In Unity, the Once wrap mode
		/// rewinds a finished clip to its start, and Loop repeats it.
		/// </summary>
		void LateUpdate() {
			foreach (AnimationState s in states.Where(s => s.enabled)) {
				s.time += Time.deltaTime;
				if (s.time >= s.length) s.enabled = false;
			}
		}
	}
}
