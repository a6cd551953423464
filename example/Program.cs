/*
 * Drives the game from text commands. Main runs Start once to reset the engine and build the menu.
 * It then feeds each input line to Run, which splits the line into words, sends the first word to
 * a command, and advances the engine by one 1/30 s frame even when the command fails. Commands
 * find objects through Resolve, which takes a name or a slash path, and reach scripts by
 * reflection. Convert turns argument text into parameter or field types, and Format prints
 * returned values and members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the main scene, registers the scene builders, then reads one command a
/// line from standard input and runs one frame after each, 30 frames a second.
/// </summary>
public static class Program {
	/// <summary>
	/// Every step the host takes lasts this long, and wait converts its seconds into a count of
	/// these frames.
	/// </summary>
	public const float Frame = 1f / 30f;

	public static void Main () {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start () {
		Engine.Reset();
		Scenes.Register();
		Scenes.MainMenu();
		// One frame before the first command lets the menu scripts' Start methods run, so commands
		// meet an initialized menu.
		Engine.Step(Frame);
	}

	// One command, then one frame.
	public static void Run (string line) {
		List<string> words = Split(line);
		try {
			// A blank line runs no command but still advances a frame.
			if (words.Count > 0)
				Execute(words);
		} catch (Exception e) {
			// Exceptions thrown inside a method reached by reflection arrive wrapped, so the inner
			// one is unwrapped to print the script's own message.
			if (e is TargetInvocationException) e = e.InnerException;
			Console.WriteLine("error: " + e.Message);
		}
		// This step sits outside the try, so a failed command still costs its frame.
		Engine.Step(Frame);
	}

	static void Execute (List<string> w) {
		switch (w[0]) {
		case "click":
			GameObject button = GameObject.Find(w[1]);
			if (button == null || button.GetComponent<Button>() == null)
				throw new ArgumentException("no active button " + w[1]);
			// The button's listeners are invoked directly; no pointer events are simulated.
			button.GetComponent<Button>().onClick.Invoke();
			break;
		case "drag":
			// The EventTrigger's call on a drag over the 3D view.
			Singleton<StateManager>.Instance.OnCameraDragged(new PointerEventData { delta = new Vector2(Number(w[1]), 0) });
			break;
		case "call":
			Call(Resolve(w[1], false), w[2], w[3], w.Skip(4).ToArray());
			break;
		case "add":
			Add(Resolve(w[1], true), w[2], w.Skip(3));
			break;
		case "wait":
			// The loop starts at 1 because Run steps once more after the command: wait 1 gives
			// RoundToInt(30) = 30, so 29 frames here plus Run's one, and wait 0 still costs Run's
			// single frame.
			for (int i = 1; i < Mathf.RoundToInt(Number(w[1]) / Frame); i++)
				Engine.Step(Frame);
			break;
		case "show":
			// With an argument, Show prints that object's subtree even if the object itself is
			// inactive; without one, it prints every active root.
			if (w.Count > 1)
				Show(Resolve(w[1], false), "");
			else
				foreach (GameObject root in Engine.All().Where(go => go.transform.parent == null && go.activeSelf))
					Show(root, "");
			break;
		default:
			throw new ArgumentException("unknown command " + w[0]);
		}
	}

	// What another script, an animation event or SendMessage calls; prints what it returns.
	static void Call (GameObject go, string componentName, string methodName, string[] args) {
		// The component is the first one on the object whose own type, or any base below Component
		// or MonoBehaviour, has that short name, so naming a base class also finds its subclasses.
		Component component = go.GetComponents<Component>().FirstOrDefault(c => Chain(c.GetType()).Any(t => t.Name == componentName));
		if (component == null)
			throw new ArgumentException(go.name + " has no " + componentName);
		// Types are searched from the most derived upward, and the first method with that name
		// whose parameter count fits wins: no more arguments than parameters, and no fewer than
		// the non-optional ones. Missing trailing arguments take their declared defaults.
		foreach (Type type in Chain(component.GetType()))
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				ParameterInfo[] parameters = method.GetParameters();
				if (method.Name != methodName || args.Length > parameters.Length || args.Length < parameters.Count(p => !p.IsOptional))
					continue;
				object[] values = parameters.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
				object result = method.Invoke(component, values);
				if (method.ReturnType != typeof(void))
					Console.WriteLine(Format(result));
				return;
			}
		throw new ArgumentException(componentName + " has no " + methodName + " taking " + args.Length + " arguments");
	}

	// The editor: a script or engine component with inspector values, set before it wakes.
	static void Add (GameObject go, string componentName, IEnumerable<string> values) {
		Type type = Engine.FindType(componentName);
		if (type == null)
			throw new ArgumentException("no component type " + componentName);
		// Deactivating first makes the new component's Awake and OnEnable wait until the values
		// below are set. Restoring the old state wakes it only if the object is active in its
		// hierarchy.
		bool active = go.activeSelf;
		go.SetActive(false);
		Component component = go.AddComponent(type);
		foreach (string pair in values) {
			// Each value is name=text, split at the first '=', so the text may itself contain '='.
			// A public field is preferred, then a public property; a name that is neither ends the
			// command with an error.
			string name = pair.Substring(0, pair.IndexOf('=')), text = pair.Substring(pair.IndexOf('=') + 1);
			FieldInfo field = type.GetField(name);
			if (field != null)
				field.SetValue(component, Convert(text, field.FieldType));
			else
				type.GetProperty(name).SetValue(component, Convert(text, type.GetProperty(name).PropertyType));
		}
		go.SetActive(active);
	}

	// The active hierarchy: transforms, then each component's public members.
	static void Show (GameObject go, string indent) {
		Transform t = go.transform;
		Console.WriteLine(indent + go.name + " at " + t.position + " rotation " + t.localEulerAngles + " scale " + t.localScale);
		foreach (Component c in go.GetComponents<Component>().Where(c => c.GetType() != typeof(Transform))) {
			List<string> members = new List<string>();
			// For a component deriving from Transform, listing stops at Transform. Indexers are
			// skipped, as they can't be read without index arguments.
			foreach (Type type in Chain(c.GetType()).TakeWhile(type => type != typeof(Transform))) {
				BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
				members.AddRange(type.GetFields(flags).Select(f => f.Name + "=" + Format(f.GetValue(c))));
				members.AddRange(type.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name + "=" + Format(p.GetValue(c))));
			}
			Console.WriteLine(indent + "  [" + c.GetType().Name + "] " + string.Join(" ", members));
		}
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf)
				Show(t.GetChild(i).gameObject, indent + "  ");
	}

	// A script's own types, up to the engine's base classes.
	static IEnumerable<Type> Chain (Type type) {
		// The walk stops before Component or MonoBehaviour, so engine members are never searched
		// or listed. A script deriving from Singleton<T> yields its own type, then Singleton<T>.
		for (; type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
			yield return type;
	}

	// An object by name (active ones first) or by path from a root; add creates what is missing.
	static GameObject Resolve (string path, bool create) {
		GameObject[] all = Engine.All();
		if (!path.Contains("/")) {
			// A plain name prefers an object active in its hierarchy, then any object of that
			// name. If nothing matches and create is set, the path walk below makes a new root of
			// that name.
			GameObject found = all.FirstOrDefault(go => go.name == path && go.activeInHierarchy) ?? all.FirstOrDefault(go => go.name == path);
			if (found != null || !create) return found ?? throw new ArgumentException("no object " + path);
		}
		GameObject current = null;
		foreach (string part in path.Split('/')) {
			// The first part must name a root object; each later part is looked up among the
			// current object's children.
			Transform next = current == null ? all.Where(go => go.transform.parent == null && go.name == part).Select(go => go.transform).FirstOrDefault() : current.transform.FindChild(part);
			if (next == null && !create)
				throw new ArgumentException("no object " + path);
			// With create, each missing part becomes a new object under the last one found, so add
			// A/B/C can build a whole chain.
			if (next == null) {
				next = new GameObject(part).transform;
				if (current != null)
					next.parent = current.transform;
			}
			current = next.gameObject;
		}
		return current;
	}

	static object Convert (string text, Type type) {
		if (type == typeof(string)) return text;
		// Numbers use the invariant culture, so decimals take a point: 1.5, not 1,5.
		if (type == typeof(int)) return int.Parse(text, CultureInfo.InvariantCulture);
		if (type == typeof(float)) return Number(text);
		if (type == typeof(double)) return (double)Number(text);
		if (type == typeof(bool)) return bool.Parse(text);
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color)) {
			// One word, comma-separated: 1,2 as a Vector3 gives (1, 2, 0), and 1,0,0 as a Color
			// gets alpha 1.
			float[] n = text.Split(',').Select(Number).ToArray();
			if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
			if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
			return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
		}
		if (type == typeof(GameObject)) return Resolve(text, false);
		if (typeof(Component).IsAssignableFrom(type))
			return Resolve(text, false).GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
		// An asset: from Resources, or a new one of that name (an animation clip, say).
		UnityEngine.Object asset = Resources.Load(text, type);
		if (asset == null) {
			asset = (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = text;
		}
		return asset;
	}

	static float Number (string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static string Format (object value) {
		// Unity objects are tested first, through their bool conversion, so a destroyed one prints
		// null even though the reference is not null.
		if (value is UnityEngine.Object)
			return (UnityEngine.Object)value ? value.ToString() : "null";
		if (value == null) return "null";
		// Strings are checked before IEnumerable, which a string also is, so they print quoted
		// rather than as a list of characters.
		if (value is string) return "\"" + value + "\"";
		if (value is bool) return (bool)value ? "true" : "false";
		// At most three decimals with trailing zeros dropped: 0.33333 prints 0.333, and 2 prints
		// 2.
		if (value is float) return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		if (value is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
		return System.Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	// Words split at spaces; quoted names keep theirs.
	static List<string> Split (string line) {
		List<string> words = new List<string>();
		StringBuilder word = null;
		bool quoted = false;
		foreach (char ch in line) {
			// A quote toggles quoting and is dropped, but it still starts a word. So "" gives an
			// empty word, and click "Play Button" gives click and Play Button. An unclosed quote
			// keeps the rest of the line in one word.
			if (ch == '"') {
				quoted = !quoted;
				word = word ?? new StringBuilder();
			} else if (char.IsWhiteSpace(ch) && !quoted) {
				if (word != null) words.Add(word.ToString());
				word = null;
			} else {
				word = (word ?? new StringBuilder()).Append(ch);
			}
		}
		if (word != null) words.Add(word.ToString());
		return words;
	}
}
