// One test a job, through the scenes of play/ as a user would play them.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// one class: the stand-in's state is shared, so the tests run one at a time
public class jobs {

	// a fresh start of the program on the scene
	static void start (string scene) {
		// Walks up from the test build folder, one parent at a time, until a folder holding
		// stubs/www is found; the loop has no other exit, so that folder must exist somewhere
		// above the build output.
		string root = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(root, "stubs", "www"))) root = Path.GetDirectoryName(root);
		Environment.SetEnvironmentVariable("WWW_ROOT", Path.Combine(root, "stubs", "www"));
		infoPointToggle.on = true;
		spawnFishy.canSpawn = true;
		rotatePivot.rotateActive = true;
		rotatePivotRigid.rigidActive = false;
		play.Build(scene);
	}

	/// <summary>
	/// Each frame is a fixed 1/60 s step, so run(60) is one second of play time and run(300) is
	/// five.
	/// </summary>
	static void run (int frames) {
		for (int i = 0; i < frames; i++) Host.Frame(1/60f);
	}

	/// <summary>
	/// Returns the first match. The tests use Assert.Null on it, so they rely on it yielding null
	/// when no object has the name.
	/// </summary>
	static GameObject find (string name) => Host.scene.Find(g => g.name == name);

	const string model = "http://models.example/sharks/char.unity3d";

	/// <summary>
	/// Has no null check, so the named object must exist and have a renderer.
	/// </summary>
	static Material material (string name) => find(name).transform.renderer.material;

	/// <summary>
	/// Matches the whole text exactly. Textured buttons are found by the texture's name, as click
	/// also does.
	/// </summary>
	static bool shows (string text) => Host.gui.Exists(c => c.text == text);

	static void click (string texture) {
		// Clicks the centre of the element's rect, found by the same exact text match as shows.
		Rect r = Host.gui.Find(c => c.text == texture).rect;
		Host.Click(r.x + r.width / 2, r.y + r.height / 2);
	}

	static void near (Quaternion expected, Quaternion actual) {
		// For unit quaternions the dot is cos(θ/2) of the angle θ between them. Abs is taken
		// because q and -q are the same rotation. A limit of 0.9999 allows θ up to about
		// 2·acos(0.9999) ≈ 0.028 rad, about 1.6 degrees.
		float dot = expected.x*actual.x + expected.y*actual.y + expected.z*actual.z + expected.w*actual.w;
		Assert.True(Math.Abs(dot) > 0.9999f, $"{actual} is not {expected}");
	}

	static float distance (Vector3 a, Vector3 b) => MathF.Sqrt((a.x-b.x)*(a.x-b.x) + (a.y-b.y)*(a.y-b.y) + (a.z-b.z)*(a.z-b.z));

	[Fact]
	public void bundle_viewer_shows_sharks_the_buoy_and_its_messages () {
		start("bundle");
		run(2);
		Transform shark = find("Shark_Prefab").transform;
		Assert.Equal("sharks", shark.parent.name);
		Assert.Equal(2, shark.localScale.x);
		Assert.Equal(new[] { "swim", "bite" }, shark.GetChild(0).animation.playing);

		// a second choice while the first still downloads: only the second is shown
		Host.Key("2");
		run(1);
		Host.Key("3");
		run(3);
		Assert.Equal("ScarGirl", Host.scene.Single(g => g.name == "Shark_Prefab").transform.GetChild(0).name);

		Host.Key("c");
		run(4);
		// GetComponentsInChildren includes the buoy's own transform, so four means the root plus
		// three children.
		Component[] parts = find("Buoy_Prefab").GetComponentsInChildren(typeof(Transform));
		Assert.Equal(4, parts.Length);
		Assert.All(parts, p => Assert.Equal(11, p.gameObject.layer));
		Assert.True(rotatePivotRigid.rigidActive);
		Assert.True(find("water").active);
		Assert.False(shows("point"));
		near(Quaternion.Euler(0,110,0), find("pivot").transform.rotation);

		Host.Key("2");
		run(4);
		// Leaving the buoy view returns the pivot to the (10,110,-8) rotation that the drag test
		// uses as its start.
		near(Quaternion.Euler(10,110,-8), find("pivot").transform.rotation);
		Assert.False(find("water").active);
		Assert.Null(find("Buoy_Prefab"));

		PlayerPrefs.SetString("displayObject", "none");
		run(1);
		// Child 1 of sharks is the placeholder shown when displayObject names no model.
		Assert.Equal("nothing", find("sharks").transform.GetChild(1).name);
		Assert.True(shows("No model currently available"));

		Host.Reachability(iPhoneNetworkReachability.NotReachable);
		Host.Key("1");
		run(2);
		Assert.True(shows("No internet connection"));

		// a failed download shows the placeholder
		Host.Reachability(iPhoneNetworkReachability.ReachableViaWiFiNetwork);
		// Reachability is restored first, yet a failed download still ends on the placeholder and
		// the connection message.
		PlayerPrefs.SetString("displayObject", "https://files.example/bundles/Missing.assetBundle");
		run(2);
		Assert.Equal("nothing", find("sharks").transform.GetChild(1).name);
		Assert.True(shows("No internet connection"));
	}

	[Fact]
	public void built_in_sharks_switch_with_their_titles () {
		start("switch");
		Host.Key("2");
		run(3);
		Assert.Equal("sharks", find("MrBurns").transform.parent.name);
		Assert.Null(find("Chomp"));
		Assert.True(shows("Mr. Burns") && shows("Great White Shark"));

		Host.Key("5");
		run(3);
		Assert.Null(find("MrBurns"));
		Assert.NotNull(find("nothing"));
		Assert.True(shows("No model currently available"));
		Assert.False(shows("point"));

		// a key while a web model downloads: the key's shark stays
		PlayerPrefs.SetString("displayObject", model);
		// The web model is requested and key 3 is pressed in the same frame; the key's built-in
		// shark must win.
		Host.Key("3");
		run(3);
		Assert.NotNull(find("Scargirl"));
		Assert.Null(find("SharkModel"));
		Assert.True(shows("Scargirl"));

		// a web model, again after a built-in one, then one that fails
		for (int i = 0; i < 2; i++) {
			PlayerPrefs.SetString("displayObject", model);
			run(2);
			Assert.Equal("sharks", find("SharkModel").transform.parent.name);
			Host.Key("1");
			run(2);
			Assert.Null(find("SharkModel"));
		}
		PlayerPrefs.SetString("displayObject", "http://models.example/sharks/missing.unity3d");
		run(2);
		Assert.Null(find("NedCarver"));
		Assert.True(shows("No model currently available"));
	}

	[Fact]
	public void downloaded_shark_replaces_the_loading_image () {
		start("download");
		// a key while the first model downloads: no model comes
		Host.Key("5");
		run(2);
		Assert.Null(find("SharkModel"));
		Assert.True(shows("No model currently available"));

		// the same model twice
		for (int i = 0; i < 2; i++) {
			PlayerPrefs.SetString("displayObject", model);
			run(2);
			Transform shark = find("SharkModel").transform;
			Assert.Equal("sharks", shark.parent.name);
			Assert.Equal(2, shark.localScale.x);
			Host.Key("1");
			run(2);
		}
		GameObject loading = find("loading");
		Assert.False(loading.GetComponent<GUITexture>().enabled);
		// The seconds pattern allows an exponent, such as 1.5E-05, since a stubbed download can
		// finish almost at once.
		Assert.Matches(@"^Model loaded in: [0-9.E-]+ seconds\.$", loading.GetComponent<GUIText>().text);

		PlayerPrefs.SetString("displayObject", "http://models.example/sharks/missing.unity3d");
		run(2);
		Assert.True(shows("No model currently available"));
	}

	[Fact]
	public void info_point_moves_and_zooms_to_its_text_and_back () {
		start("switch");
		run(1);
		click("point");
		// Sixty frames is one second, enough for the pivot to reach the point and the camera to
		// narrow to about 30 degrees.
		run(60);
		Vector3 pivot = find("pivot").transform.position;
		Assert.True(distance(pivot, find("infoPoint").transform.position) < 0.01f);
		Assert.InRange(find("Main Camera").camera.fov, 30, 31);
		Assert.True(shows("The dorsal fin keeps the shark upright."));

		click("close");
		run(60);
		Assert.True(distance(find("pivot").transform.position, new Vector3(0,0,0)) < 0.01f);
		Assert.InRange(find("Main Camera").camera.fov, 59, 60);
		Assert.False(shows("The dorsal fin keeps the shark upright."));
		Assert.True(shows("point"));
	}

	[Fact]
	public void spreading_two_fingers_zooms_in_down_to_min_zoom () {
		start("switch");
		run(60);
		Camera cam = find("Main Camera").camera;
		// The fingers start 200 px apart, then spread to 400 px. A wider spread must lower the
		// field of view from its rest value of 60.
		Host.Touch(new Vector2(400,384), new Vector2(600,384));
		run(1);
		Host.Touch(new Vector2(300,384), new Vector2(700,384));
		run(30);
		Assert.InRange(cam.fov, 40, 45);

		// A spread far past the screen shows the clamp: after two seconds the fov holds at 10, not
		// below.
		Host.Touch(new Vector2(-2000,384), new Vector2(3000,384));
		run(120);
		Assert.InRange(cam.fov, 10, 10.01f);
	}

	[Fact]
	public void dragging_turns_the_pivot_and_lowers_the_buoy_view () {
		start("switch");
		run(1);
		Transform pivot = find("pivot").transform;
		Host.Touch(new Vector2(500,300));
		run(1);
		Host.Touch(new Vector2(600,300));
		run(1);
		// A 100 px drag to the right gives 25 degrees about world y. Euler(0,25,0) is multiplied
		// on the left of the start rotation, so the turn is in world space.
		near(Quaternion.Euler(0,25,0) * Quaternion.Euler(10,110,-8), pivot.rotation);

		start("bundle");
		Host.Key("c");
		run(3);
		pivot = find("pivot").transform;
		Host.Touch(new Vector2(500,700));
		run(1);
		Host.Touch(new Vector2(500,600));
		run(120);
		Assert.InRange(pivot.position.y, -24, -23);
		// An extreme upward drag drives the pivot to its lowest height, −200, while its rotation
		// stays at the buoy view's (0,110,0).
		Host.Touch(new Vector2(500,-2000));
		run(300);
		Assert.InRange(pivot.position.y, -200, -199.9f);
		near(Quaternion.Euler(0,110,0), pivot.rotation);
	}

	[Fact]
	public void fish_button_spawns_one_fish_until_it_is_killed () {
		start("switch");
		run(1);
		click("fishButton");
		run(30);
		Transform fish = find("fish").transform;
		Assert.True(fish.gameObject.active);
		Vector3 swum = fish.position;
		Assert.True(distance(swum, new Vector3(0,0,9)) > 1);

		// A second click while a fish swims must not reset it to its spawn point at z 9.
		click("fishButton");
		run(1);
		Assert.True(distance(fish.position, new Vector3(0,0,9)) > 1);

		Host.Key("k");
		run(1);
		Assert.False(fish.gameObject.active);
		// Only after the k key deactivates the fish does a click spawn it again, back at z 9.
		click("fishButton");
		run(1);
		Assert.True(fish.gameObject.active);
		Assert.Equal(9, fish.position.z);
	}

	[Fact]
	public void scene_effects_fade_wrap_turn_drift_and_sway () {
		start("switch");
		Transform projector = find("projector").transform;
		// wrapped starts as NaN, which InRange rejects. The test therefore fails unless the
		// projector jumps back in z at least once.
		float wrapped = float.NaN, least = 1, most = -1;
		for (int i = 0; i < 360; i++) {
			float z = projector.position.z;
			run(1);
			if (projector.position.z > z) wrapped = projector.position.z;
			Vector2 offset = material("surface").mainTextureOffset;
			Assert.True(Math.Abs(offset.x) <= 1/70f && Math.Abs(offset.y) <= 1/80f);
			least = Math.Min(least, offset.x);
			most = Math.Max(most, offset.x);
			// Frame 55 is still partway through the fade; by frame 360 the alpha must have reached
			// zero.
			if (i == 54) Assert.True(material("fader").color.a > 0);
		}
		Assert.True(material("fader").color.a <= 0);
		Assert.InRange(wrapped, 4.9f, 5.1f);
		// Euler(0,540,0) is the same orientation as 180 degrees, and near accepts either
		// quaternion sign.
		near(Quaternion.Euler(0,540,0), find("rotator").transform.rotation);
		Assert.InRange(find("light").transform.position.z, -7.6f, -7.4f);
		Assert.True(most - least > 0.01f);
	}
}
