// Stand-in for Unity's Object, GameObject, Component, MonoBehaviour, Transform and RectTransform:
// a plain scene graph whose lifecycle messages are sent as Unity sends them (see Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Num = System.Numerics;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) { return Dead(a) && Dead(b) || (object)a == (object)b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		// Carried out at the end of the frame.
		public static void Destroy(Object obj) {
			if (obj) Engine.destroyQueue.Add(obj);
		}

		public static Object Instantiate(Object original) {
			// Only a GameObject can be cloned here, and any other Object fails the cast; Unity's
			// Instantiate also takes a Component, clones its GameObject and returns the matching
			// component of the copy.
			return ((GameObject)original).Clone(null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return ((GameObject)original).Clone(position, rotation);
		}

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject go in GameObject.all)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		private bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			all.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			Engine.Changed(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			if (c is Transform) {
				// A RectTransform takes the place of the plain Transform.
				Transform t = (Transform)c, old = transform;
				t.localPosition = old.localPosition; t.localRotation = old.localRotation; t.localScale = old.localScale;
				t.SetParentRaw(old.parent);
				old.SetParentRaw(null);
				foreach (Transform child in old.children.ToArray()) child.SetParentRaw(t);
				components.Remove(old);
				transform = t;
			}
			Attach(c);
			if (activeInHierarchy) Engine.Enable(c, true);
			return c;
		}

		void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(string type) {
			return components.Find(c => c.GetType().Name == type);
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>() {
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		// Active objects only, this one first, as in Unity.
		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) {
			if (!activeInHierarchy) return;
			foreach (Component c in components)
				if (c is T) found.Add((T)(object)c);
			foreach (Transform child in transform.children) child.gameObject.Collect(found);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= Engine.Send(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		// Finds active objects only.
		public static GameObject Find(string name) {
			// The name is matched whole here, unlike Unity, where a name containing '/' is read as
			// a path through the hierarchy.
			return all.Find(go => go.name == name && go.activeInHierarchy);
		}

		internal GameObject Clone(Vector3? position, Quaternion? rotation) {
			GameObject copy = CloneTree(this);
			copy.name = name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			copy.SetActive(active);
			return copy;
		}

		// The clone is built inactive; each component is a new instance with the public fields copied,
		// arrays and lists as copies of their own.
		static GameObject CloneTree(GameObject src) {
			GameObject go = new GameObject(src.name);
			go.active = false;
			go.tag = src.tag;
			foreach (Component c in src.components) {
				Component n = c.GetType() == typeof(Transform) ? go.transform : go.AddComponent(c.GetType());
				// Only public instance fields are copied, and object references are carried over
				// as they are, so a field that points into the source tree still points there;
				// Unity's Instantiate also copies private fields marked SerializeField and
				// redirects references within the cloned hierarchy to the copies.
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					object value = f.GetValue(c);
					if (value is Array) value = ((Array)value).Clone();
					else if (value is IList) value = Activator.CreateInstance(value.GetType(), value);
					f.SetValue(n, value);
				}
			}
			foreach (Transform child in src.transform.children) {
				GameObject copy = CloneTree(child.gameObject);
				copy.active = child.gameObject.active;
				copy.transform.SetParentRaw(go.transform);
			}
			return go;
		}
	}

	public class Component : Object {
		internal bool awoken;
		internal bool live;
		internal bool started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public enum Space { World = 0, Self = 1 }

	public class Transform : Component {
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Num.Matrix4x4 World() {
			Num.Matrix4x4 m = Num.Matrix4x4.CreateScale(localScale.N) * Num.Matrix4x4.CreateFromQuaternion(localRotation.N) * Num.Matrix4x4.CreateTranslation(localPosition.N);
			return parentT == null ? m : m * parentT.World();
		}

		public Vector3 position {
			get { return Vector3.From(World().Translation); }
			set {
				Num.Matrix4x4 inverse;
				if (parentT == null || !Num.Matrix4x4.Invert(parentT.World(), out inverse)) localPosition = value;
				else localPosition = Vector3.From(Num.Vector3.Transform(value.N, inverse));
			}
		}

		public Quaternion rotation {
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		Vector3 lossyScale {
			get {
				Vector3 s = parentT == null ? Vector3.one : parentT.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		// Read back in [0, 360).
		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent {
			get { return parentT; }
			set {
				bool was = gameObject.activeInHierarchy;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
				Engine.Changed(gameObject, was);
			}
		}

		internal void SetParentRaw(Transform p) {
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// A direct child, active or not.
		public Transform FindChild(string name) { return children.Find(c => c.name == name); }

		public void Translate(Vector3 translation) { Translate(translation.x, translation.y, translation.z, Space.Self); }

		public void Translate(float x, float y, float z, Space relativeTo) {
			Vector3 v = new Vector3(x, y, z);
			position = position + (relativeTo == Space.World ? v : rotation * v);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }

		public void Rotate(Vector3 axis, float angle, Space relativeTo) {
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public void LookAt(Transform target, Vector3 worldUp) {
			rotation = Quaternion.LookRotation(target.position - position, worldUp);
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
	}
}
