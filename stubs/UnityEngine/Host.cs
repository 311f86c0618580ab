// A stand-in for the Unity engine: the host's side, which Unity plays itself; not Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// one GUI call of the frame
	public struct GUICall {
		public string kind, text;
		public Rect rect;
		public Color color;
		public override string ToString () => $"{kind} {rect} \"{text}\" {color}";
	}

	public static class Host {
		// the scene's objects, in the order they were made
		public static readonly List<GameObject> scene = new List<GameObject>();
		// the last frame's GUI calls
		public static readonly List<GUICall> gui = new List<GUICall>();
		internal static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
		static List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static bool building;
		static int frame;
		internal static Vector2? click;
		static Vector2? nextClick;
		static HashSet<string> nextKeys = new HashSet<string>();
		static Vector2[] fingers = new Vector2[0];

		// empties the scene and starts building one: what is added wakes at the first frame
		public static void Reset (int width, int height) {
			scene.Clear(); gui.Clear(); doomed.Clear(); routines.Clear(); pending.Clear();
			PlayerPrefs.values.Clear(); WWW.cache.Clear(); AssetBundle.loaded.Clear(); Input.axes.Clear(); nextKeys.Clear();
			Input.keys.Clear(); Input.touches = new Touch[0]; fingers = new Vector2[0];
			click = nextClick = null;
			Time.time = Time.deltaTime = 0;
			frame = 0;
			building = true;
			Screen.width = width;
			Screen.height = height;
			iPhoneSettings.internetReachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
		}

		// an object outside the scene, whose children each carry an Animation
		public static GameObject Asset (string name, params string[] children) {
			GameObject asset = new GameObject(name, false);
			foreach (string child in children) {
				GameObject c = new GameObject(child, false);
				c.AddComponent<Animation>();
				c.transform.parent = asset.transform;
			}
			return asset;
		}

		// input for the next frame; fingers rest until they are moved or lifted
		public static void Key (string key) => nextKeys.Add(key);
		public static void Click (float x, float y) => nextClick = new Vector2(x, y);
		public static void Touch (params Vector2[] points) => fingers = points;
		public static void Axis (string name, float value) => Input.axes[name] = value;
		public static void Reachability (iPhoneNetworkReachability state) => iPhoneSettings.internetReachability = state;

		public static void Frame (float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.keys = nextKeys;
			nextKeys = new HashSet<string>();
			click = nextClick;
			nextClick = null;
			Touch[] last = Input.touches;
			Input.touches = fingers.Select((p, i) => new Touch { position = p,
				deltaPosition = i < last.Length ? new Vector2(p.x - last[i].position.x, p.y - last[i].position.y) : new Vector2() }).ToArray();

			building = false;
			List<MonoBehaviour> waking = pending;
			pending = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in waking) Call(b, "Awake");

			Each("Update");
			foreach (var r in routines.ToArray()) {
				if (!r.owner) routines.Remove(r);
				else if (frame > r.frame && (!(r.routine.Current is WWW w) || w.isDone)) {
					routines.Remove(r);
					Step(r.owner, r.routine);
				}
			}
			gui.Clear();
			Each("OnGUI");

			foreach (var d in doomed.ToArray()) {
				if (d.due > Time.time) continue;
				doomed.Remove(d);
				d.obj.destroyed = true;
				if (!(d.obj is GameObject g)) continue;
				g.transform.parent = null;
				foreach (Component c in g.GetComponentsInChildren(typeof(Component))) {
					c.destroyed = c.gameObject.destroyed = true;
					scene.Remove(c.gameObject);
				}
			}
		}

		static void Each (string method) {
			foreach (GameObject g in scene.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour b && b.enabled) Call(b, method);
		}

		// an exception in a script is printed and the frame goes on
		static void Call (MonoBehaviour b, string method) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try {
				m?.Invoke(b, null);
			} catch (Exception e) {
				Report(e);
			}
		}

		static void Report (Exception e) {
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}

		internal static void Added (Component c) {
			if (!(c is MonoBehaviour b) || !c.gameObject.inScene) return;
			if (building) pending.Add(b);
			else Call(b, "Awake");
		}

		// runs to the next yield; it goes on in a later frame, after a WWW once it is done
		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			try {
				if (routine.MoveNext()) routines.Add((owner, routine, frame));
			} catch (Exception e) {
				Report(e);
			}
		}

		internal static void Stop (MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

		internal static void Record (string kind, Rect rect, string text, GUIStyle style) =>
			gui.Add(new GUICall { kind = kind, rect = rect, text = text, color = style == null ? Color.white : style.normal.textColor });
	}
}
