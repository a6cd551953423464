// Stand-in for the Unity engine's player loop, Time, Application, Resources, RenderSettings, Debug
// and Social: a plain replacement that runs the scripts as Unity would. Engine is the host's side:
// one frame step, the scene builders that level loading runs, and a reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		// Builders of the scenes that Application.LoadLevelAdditiveAsync loads, by scene name.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		internal static List<Object> destroyQueue = new List<Object>();
		static List<AsyncOperation> loads = new List<AsyncOperation>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
		}

		// One frame: time, level loads, Start, Update and LateUpdate, coroutines, tweens, then the
		// frame's Destroy calls.
		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;

			AsyncOperation[] due = loads.ToArray();
			loads.Clear();
			foreach (AsyncOperation op in due) {
				Action build;
				if (scenes.TryGetValue(op.levelName, out build)) build();
				else Debug.LogError("Level '" + op.levelName + "' couldn't be loaded");
				op.isDone = true;
			}

			foreach (Component c in Live())
				if (c.live && !c.started) {
					c.started = true;
					Send(c, "Start", null);
				}
			foreach (string message in new[] { "Update", "LateUpdate" })
				foreach (Component c in Live())
					if (c.live) Send(c, message, null);

			foreach (Routine r in routines.ToArray()) {
				if (!r.owner || !r.owner.live) { routines.Remove(r); continue; }
				AsyncOperation wait = r.body.Current as AsyncOperation;
				if (wait != null && !wait.isDone) continue;
				if (!r.body.MoveNext()) routines.Remove(r);
			}

			DG.Tweening.DOTween.Step(deltaTime);

			Object[] doomed = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in doomed) Kill(o);
		}

		// Destroys every object at once and starts the clock again.
		public static void Reset() {
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parent == null) Kill(go);
			destroyQueue.Clear();
			loads.Clear();
			routines.Clear();
			DG.Tweening.DOTween.Clear();
			Resources.cache.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.frameCount = 0;
		}

		static List<Component> Live() {
			List<Component> list = new List<Component>();
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.activeInHierarchy) list.AddRange(go.components);
			return list;
		}

		static void Kill(Object o) {
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null) {
				if (go.activeInHierarchy) Propagate(go, false);
				go.transform.SetParentRaw(null);
				MarkDestroyed(go);
			} else {
				Component c = (Component)o;
				Enable(c, false);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		static void MarkDestroyed(GameObject go) {
			go.destroyed = true;
			GameObject.all.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		// After a SetActive or a new parent: OnEnable (Awake first, once) or OnDisable down the tree.
		internal static void Changed(GameObject go, bool wasActive) {
			if (go.activeInHierarchy != wasActive) Propagate(go, !wasActive);
		}

		static void Propagate(GameObject go, bool on) {
			foreach (Component c in go.components.ToArray()) {
				if (go.activeInHierarchy != on) return;
				Enable(c, on);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Propagate(child.gameObject, on);
		}

		internal static void Enable(Component c, bool on) {
			if (c.live == on) return;
			if (on && !c.awoken) {
				c.awoken = true;
				Send(c, "Awake", null);
				if (!c.gameObject.activeInHierarchy) return;
			}
			c.live = on;
			Send(c, on ? "OnEnable" : "OnDisable", null);
		}

		// Calls the component's own method of that name, public or not; false when it has none.
		internal static bool Send(Component c, string name, object arg) {
			string key = c.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return false;
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.GetType().Name + " in " + c.GetType().Name + "." + name + ": " + e.InnerException.Message);
			}
			return true;
		}

		// Runs to the first yield at once, then resumes each frame.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			if (body.MoveNext()) routines.Add(new Routine { owner = owner, body = body });
		}

		internal static void Load(AsyncOperation op) {
			loads.Add(op);
		}

		// Every live object, for the host.
		public static GameObject[] All() {
			return GameObject.all.ToArray();
		}

		// Types for prefabs and the host, found by name in the loaded assemblies.
		public static Type FindType(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			return null;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public class AsyncOperation {
		internal string levelName;
		public bool isDone { get; internal set; }
	}

	public static class Application {
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;

		// Loads on the next frame, never inside the call.
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) {
			AsyncOperation op = new AsyncOperation { levelName = levelName };
			Engine.Load(op);
			return op;
		}

		public static void OpenURL(string url) {
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	public static class RenderSettings {
		public static bool fog;
		public static Color fogColor;
		public static FogMode fogMode;
		public static float fogDensity;
		public static float fogStartDistance;
		public static float fogEndDistance;
		public static Color ambientLight;
		public static Material skybox;
	}

	// Reads Resources/ beside the program; each asset is named by its path and loaded once.
	public static class Resources {
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance) {
			Object asset;
			if (!cache.TryGetValue(path, out asset)) cache[path] = asset = Read(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		static Object Read(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string text in new[] { ".xml", ".txt" })
				if (File.Exists(file + text)) return new TextAsset { name = path, text = File.ReadAllText(file + text) };
			if (File.Exists(file + ".png")) return new Texture2D { name = path };
			if (File.Exists(file + ".mat")) return new Material { name = path };
			if (File.Exists(file + ".prefab")) return Prefab(path, File.ReadAllLines(file + ".prefab"));
			return null;
		}

		// First line: the root's component types; each further line "ChildName: Type, Type".
		// The prefab is kept under an inactive holder, so it is never found nor updated.
		static GameObject Prefab(string path, string[] lines) {
			GameObject holder = new GameObject("Resources");
			holder.SetActive(false);
			GameObject root = new GameObject(path);
			root.transform.SetParentRaw(holder.transform);
			for (int i = 0; i < lines.Length; i++) {
				string[] parts = lines[i].Split(':');
				GameObject go = root;
				if (i > 0) {
					go = new GameObject(parts[0].Trim());
					go.transform.SetParentRaw(root.transform);
				}
				foreach (string type in parts[parts.Length - 1].Split(','))
					if (type.Trim().Length > 0) go.AddComponent(Engine.FindType(type.Trim()));
			}
			return root;
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	// No sign-in here: every answer is false.
	public static class Social {
		public static LocalUser localUser = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			callback(false);
		}
	}

	public class LocalUser {
		public void Authenticate(Action<bool> callback) {
			Debug.Log("Social: sign-in tried, not available here");
			callback(false);
		}
	}
}
