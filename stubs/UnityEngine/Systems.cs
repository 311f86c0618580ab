// A stand-in for the Unity engine: time, screen, input, GUI, stored settings and downloads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public struct Touch {
		public Vector2 position;
		// the move since the previous frame of the same finger
		public Vector2 deltaPosition;
	}

	public static class Input {
		internal static HashSet<string> keys = new HashSet<string>();
		internal static Touch[] touches = new Touch[0];
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown (string name) => keys.Contains(name);
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches[index];
		public static float GetAxis (string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
	}

	public static class GUI {
		public static void Box (Rect position, string text) => Host.Record("Box", position, text, null);
		public static void Box (Rect position, string text, GUIStyle style) => Host.Record("Box", position, text, style);
		public static void Label (Rect position, string text, GUIStyle style) => Host.Record("Label", position, text, style);
		public static bool Button (Rect position, Texture image) => Button(position, image, null);

		// true when the frame's click lies in it
		public static bool Button (Rect position, Texture image, GUIStyle style) {
			Host.Record("Button", position, image ? image.name : "", style);
			return Host.click is Vector2 c && position.Contains(c);
		}

		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode) => Host.Record("DrawTexture", position, image ? image.name : "", null);
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, string> values = new Dictionary<string, string>();
		public static string GetString (string key) => values.TryGetValue(key, out string v) ? v : "";
		public static void SetString (string key, string value) => values[key] = value;
	}

	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }

	public static class iPhoneSettings {
		// the device's network state, set by the host
		public static iPhoneNetworkReachability internetReachability { get; internal set; }
	}

	public class WWW {
		static readonly HttpClient http = new HttpClient();
		internal static Dictionary<string, Task<byte[]>> cache = new Dictionary<string, Task<byte[]>>();
		readonly string url;
		readonly Task<byte[]> load;
		AssetBundle bundle;

		// with WWW_ROOT set, http(s)://HOST/PATH is read from $WWW_ROOT/HOST/PATH
		public WWW (string url) {
			this.url = url;
			string root = Environment.GetEnvironmentVariable("WWW_ROOT");
			try {
				Uri uri = new Uri(url);
				load = root == null ? http.GetByteArrayAsync(uri) : Task.FromResult(File.ReadAllBytes(Path.Join(root, uri.Host, uri.AbsolutePath)));
			} catch (Exception e) {
				load = Task.FromException<byte[]>(e);
			}
		}

		WWW (string url, Task<byte[]> load) { this.url = url; this.load = load; }

		// the same url and version come from the cache
		public static WWW LoadFromCacheOrDownload (string url, int version) {
			string key = version + " " + url;
			if (!cache.TryGetValue(key, out Task<byte[]> load) || load.IsFaulted) cache[key] = load = new WWW(url).load;
			return new WWW(url, load);
		}

		public bool isDone => load.IsCompleted;
		public string error => load.IsFaulted ? load.Exception.InnerException.Message : null;
		// none while the same bundle is still loaded
		public AssetBundle assetBundle => bundle ?? (bundle = isDone && error == null && !AssetBundle.loaded.Contains(url) ? new AssetBundle(load.Result, url) : null);
		// the downloaded data is left to the garbage collector
		public void Dispose () {}
	}

	// one asset a line: NAME CHILD…, each child carrying an Animation; the first is the main asset
	public class AssetBundle : Object {
		internal static HashSet<string> loaded = new HashSet<string>();
		readonly List<GameObject> assets = new List<GameObject>();
		readonly string url;

		internal AssetBundle (byte[] data, string url) {
			this.url = url;
			loaded.Add(url);
			foreach (string line in System.Text.Encoding.UTF8.GetString(data).Split('\n')) {
				string[] names = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (names.Length > 0) assets.Add(Host.Asset(names[0], names[1..]));
			}
		}

		public Object Load (string name) => assets.Find(a => a.name == name);
		// a prefab, as bundles are built
		public Object mainAsset => assets.Count > 0 ? assets[0] : null;
		// the objects made from it stay
		public void Unload (bool unloadAllLoadedObjects) {
			if (!destroyed) loaded.Remove(url);
			destroyed = true;
			assets.Clear();
		}
	}
}
