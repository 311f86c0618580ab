// A stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string name_;
		internal bool destroyed;
		public virtual string name { get => name_; set => name_ = value; }

		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		// a component stands for its GameObject; the copy's component of the same kind is returned
		public static Object Instantiate (Object original) {
			Component c = original as Component;
			GameObject copy = (c ? c.gameObject : (GameObject)original).Copy();
			foreach (Component added in copy.GetComponentsInChildren(typeof(Component)))
				Host.Added(added);
			return c ? copy.components[c.gameObject.components.IndexOf(c)] : copy;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			Object copy = Instantiate(original);
			Transform t = copy is Component c ? c.transform : ((GameObject)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj, float t) => Host.doomed.Add((obj, Time.time + t));
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
		public Component[] GetComponentsInChildren (Type type) => gameObject.GetComponentsInChildren(type);
		public Camera camera => GetComponent<Camera>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public GUIText guiText => GetComponent<GUIText>();
		internal virtual Component Copy () => (Component)MemberwiseClone();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Returns nothing here, unlike Unity, whose StartCoroutine returns a Coroutine; as in
		/// Unity, the routine runs to its first yield at once.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) => Host.Step(this, routine);
		public void StopAllCoroutines () => Host.Stop(this);
		public static void print (object message) => Console.WriteLine(message);
	}

	public class GameObject : Object {
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool inScene;
		public bool active = true;
		public int layer;

		public GameObject (string name) : this(name, true) {}

		internal GameObject (string name, bool inScene) {
			this.name = name;
			this.inScene = inScene;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inScene) Host.scene.Add(this);
		}

		// an inactive object hides all below it
		internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			// Awake waits for the first frame while a scene is being built and otherwise runs at
			// once, even on an inactive object; Unity runs it at once and only when the object is
			// active.
			Host.Added(c);
			return c;
		}
		public T AddComponent<T> () where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent (Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T> () where T : Component => (T)GetComponent(typeof(T));
		public Camera camera => GetComponent<Camera>();

		// itself and all below it
		public Component[] GetComponentsInChildren (Type type) {
			List<Component> found = components.FindAll(type.IsInstanceOfType);
			foreach (Transform child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren(type));
			return found.ToArray();
		}

		public void SendMessage (string methodName, object value) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) {
					m.Invoke(c, new[] { value });
					received = true;
				}
			}
			// Throws here, unlike Unity, which logs an error and goes on when nothing receives the
			// message.
			if (!received) throw new MissingMethodException("SendMessage " + methodName + " has no receiver");
		}

		public static GameObject Find (string name) => Host.scene.Find(g => g.name == name && g.activeInHierarchy);

		// the copy and all below it join the scene
		internal GameObject Copy () {
			GameObject copy = new GameObject(name) { active = active, layer = layer };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component k = c.Copy();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy().transform.parent = copy.transform;
			return copy;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();

		// keeps the local values
		public Transform parent {
			get => parent_;
			// Unity's parent setter keeps the world position by changing the local values; here a
			// reparented object can move in the world.
			set {
				parent_?.children.Remove(this);
				parent_ = value;
				value?.children.Add(this);
			}
		}

		// the world scale, read by the host
		public Vector3 lossyScale => parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale);

		public Vector3 position {
			get => parent_ == null ? localPosition : parent_.position + parent_.rotation * Vector3.Scale(parent_.lossyScale, localPosition);
			set {
				if (parent_ == null) { localPosition = value; return; }
				Vector3 s = parent_.lossyScale;
				localPosition = Vector3.Scale(Quaternion.Inverse(parent_.rotation) * (value - parent_.position), new Vector3(1/s.x, 1/s.y, 1/s.z));
			}
		}

		public Quaternion rotation {
			get => parent_ == null ? localRotation : parent_.rotation * localRotation;
			set => localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
		}

		public Transform GetChild (int index) => children[index];
		public int childCount => children.Count;

		public void Translate (float x, float y, float z, Space relativeTo) {
			Vector3 d = new Vector3(x, y, z);
			position += relativeTo == Space.Self ? rotation * d : d;
		}

		public void Rotate (float x, float y, float z, Space relativeTo) {
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(x, y, z);
			else rotation = Quaternion.Euler(x, y, z) * rotation;
		}

		public void LookAt (Vector3 target) => rotation = Quaternion.LookRotation(target - position);
	}
}
