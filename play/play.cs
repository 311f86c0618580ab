// The host example: builds a scene in code as Unity would load it, plays it from typed input
// and prints what a user would see.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Build lays out one of three scenes through Host; Main then turns each typed line into Host input
/// or frames, and show prints the scene tree and the last frame's GUI calls.
/// </summary>
public static class play {

	static Texture2D art (string name) {
		return new Texture2D { name = name };
	}

	/// <summary>
	/// The object joins the scene at once, but its scripts wait for Awake until the first frame, so
	/// fields set after this call are in place when Awake runs.
	/// </summary>
	static GameObject make (string name, params Type[] components) {
		GameObject g = new GameObject(name);
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}

	// builds "bundle", "switch" or "download"
	public static void Build (string sceneName) {
		// Must come first: it clears the last scene, prefs and download caches and starts the
		// build phase that holds every Awake until the first Host.Frame.
		Host.Reset(1024, 768);

		GameObject pivot = make("pivot", typeof(movePivot), typeof(rotatePivot), typeof(rotatePivotRigid));
		// Set before the first frame, so the pivot scripts' Awake takes this as their start
		// rotation.
		pivot.transform.rotation = Quaternion.Euler(10,110,-8);
		GameObject cam = make("Main Camera", typeof(Camera), typeof(zoomCamera), typeof(waterToggle));
		cam.transform.parent = pivot.transform;
		// Set after the parent, so it means 10 units behind and 0.25 above the pivot, in the
		// pivot's turned frame.
		cam.transform.localPosition = new Vector3(0,.25f,-10);
		cam.GetComponent<waterToggle>().water = make("water", typeof(Renderer));

		GameObject sharks = new GameObject("sharks");
		infoPoint point = make("infoPoint", typeof(infoPoint)).GetComponent<infoPoint>();
		point.transform.localPosition = new Vector3(0,1,1);
		point.parentObj = sharks.transform;
		point.targetZoom = 30;
		point.textBox = "The dorsal fin keeps the shark upright.";
		point.windowHeight = 120;
		point.pointImage = art("point");
		point.closeImage = art("close");
		point.textBoxSkin = new GUISkin();

		make("fader", typeof(Renderer), typeof(fader));
		make("light", typeof(lightScroll)).GetComponent<lightScroll>().offset = 2;
		projectorScroll projector = make("projector", typeof(projectorScroll)).GetComponent<projectorScroll>();
		projector.speed = 2;
		projector.loopStartZ = 5;
		projector.loopEndZ = -5;
		projector.transform.position = new Vector3(0,8,5);
		rotate rotator = make("rotator", typeof(rotate)).GetComponent<rotate>();
		rotator.speed = 90;
		rotator.axis = 1;
		make("surface", typeof(Renderer), typeof(uvScroll));

		// Kept off the scene list with no children, so show lists it only if a script parents it
		// under a scene object.
		Transform nothing = Host.Asset("nothing").transform;
		if (sceneName == "bundle") {
			GameObject placeholder = new GameObject("nothing");
			placeholder.transform.parent = sharks.transform;
			assetBundleInstantiate viewer = sharks.AddComponent<assetBundleInstantiate>();
			viewer.swimfwd = new AnimationClip { name = "swim" };
			viewer.biteAnm = new AnimationClip { name = "bite" };
			viewer.pivot = pivot.transform;
			viewer.cam = cam.transform;
			viewer.nothingObject = nothing;
			viewer.loadingImg1 = art("loading1");
			viewer.loadingImg2 = art("loading2");
			viewer.currentSharkObj = placeholder.transform;
			return;
		}

		GameObject chomp = new GameObject("Chomp");
		chomp.transform.parent = sharks.transform;
		if (sceneName == "switch") {
			switchShark switcher = sharks.AddComponent<switchShark>();
			switcher.parentObject = sharks.transform;
			switcher.currentSharkObject = chomp.transform;
			switcher.nothingObj = nothing;
			// No child names are passed, so each shark asset has no children.
			switcher.shark1Obj = Host.Asset("NedCarver").transform;
			switcher.shark2Obj = Host.Asset("MrBurns").transform;
			switcher.shark3Obj = Host.Asset("Scargirl").transform;
			switcher.shark4Obj = Host.Asset("Chomp").transform;
		} else {
			downloadShark downloader = sharks.AddComponent<downloadShark>();
			downloader.parentObject = sharks.transform;
			downloader.currentSharkObject = chomp.transform;
			downloader.nothingObj = nothing;
			loadingImage loading = make("loading", typeof(GUITexture), typeof(GUIText), typeof(loadingImage)).GetComponent<loadingImage>();
			loading.loadingTex1 = art("loading1");
			loading.loadingTex2 = art("loading2");
			downloader.loadingObject = loading.gameObject;
		}

		GameObject gui = make("gui", typeof(guiInfo), typeof(spawnFishy));
		gui.GetComponent<guiInfo>().bigFont = new Font { name = "big" };
		gui.GetComponent<guiInfo>().smallFont = new Font { name = "small" };
		GameObject fish = make("fish", typeof(fishControl));
		// Inactive, so Host.Each gives its fishControl no Update or OnGUI; its Awake still runs at
		// the first frame, as the wake queue ignores active.
		fish.active = false;
		spawnFishy spawner = gui.GetComponent<spawnFishy>();
		spawner.fishy = fish.transform;
		spawner.fishyButton = art("fishButton");
		spawner.spawnPos = new Vector3(0,0,9);
	}

	public static void Main (string[] args) {
		// Makes show's F2 numbers print with a dot on any machine; command's parsing already names
		// the invariant culture itself.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if (args.Length != 1 || !new[] { "bundle", "switch", "download" }.Contains(args[0])) {
			Console.WriteLine("usage: play bundle|switch|download");
			return;
		}
		Build(args[0]);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			try {
				if (w.Length > 0) command(w);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine("can't read: " + line);
			}
		}
	}

	static void command (string[] w) {
		float n (int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0]) {
		// Input.GetKeyDown sees it during the next frame only.
		case "key": Host.Key(w[1]); break;
		case "click": Host.Click(n(1), n(2)); break;
		// Pairs of words give fingers: touch 100 200 300 400 has five words, so two fingers at
		// (100, 200) and (300, 400). Fingers stay until the next touch or release, and
		// deltaPosition compares each with the same index last frame, so a drag is touch, run 1,
		// touch elsewhere, run 1.
		case "touch": Host.Touch(Enumerable.Range(0, w.Length / 2).Select(i => new Vector2(n(2*i+1), n(2*i+2))).ToArray()); break;
		case "release": Host.Touch(); break;
		case "axis": Host.Axis(w[1], n(2)); break;
		// With no value it stores an empty string, the same as GetString gives for a key never
		// set.
		case "pref": PlayerPrefs.SetString(w[1], w.Length > 2 ? w[2] : ""); break;
		case "offline": Host.Reachability(iPhoneNetworkReachability.NotReachable); break;
		case "online": Host.Reachability(iPhoneNetworkReachability.ReachableViaWiFiNetwork); break;
		// Each frame is 1/60 s; the count is parsed each pass and compared as a float, so run 2.5
		// runs 3 frames and 0 or less runs none.
		case "run": for (int i = 0; i < n(1); i++) Host.Frame(1/60f); break;
		case "show": show(); break;
		default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	static void show () {
		// Only roots start a tree, in the order they were made; children print indented beneath
		// them.
		foreach (GameObject g in Host.scene)
			if (g.transform.parent == null) show(g.transform, 0);
		// Empty before any run; each frame's OnGUI pass refills it.
		foreach (GUICall c in Host.gui)
			Console.WriteLine("GUI " + c);
	}

	static void show (Transform t, int depth) {
		GameObject g = t.gameObject;
		string line = new string(' ', 2 * depth) + g.name + (g.active ? "" : " (inactive)") + " at " + t.position
			+ " rotation " + t.rotation + " scale " + t.lossyScale + " layer " + g.layer;
		if (g.camera) line += " fov " + g.camera.fov.ToString("F2");
		Animation a = g.GetComponent<Animation>();
		if (a) line += " playing [" + string.Join(", ", a.playing) + "]";
		Renderer r = g.GetComponent<Renderer>();
		if (r) line += " colour " + r.material.color + " offset " + r.material.mainTextureOffset;
		GUITexture texture = g.GetComponent<GUITexture>();
		if (texture) line += " texture " + (texture.texture ? texture.texture.name : "none") + (texture.enabled ? " shown" : " hidden");
		GUIText text = g.GetComponent<GUIText>();
		if (text) line += " text \"" + text.text + "\"";
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++) show(t.GetChild(i), depth + 1);
	}
}
