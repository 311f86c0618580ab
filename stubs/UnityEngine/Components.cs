// A stand-in for the Unity engine: the built-in components and the plain holders of art.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fov = 60;

		// pixels from the bottom left, z the depth
		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = 1 / MathF.Tan(fov * MathF.PI / 360), aspect = (float)Screen.width / Screen.height;
			return new Vector3((v.x * f / (aspect * v.z) + 1) / 2 * Screen.width, (v.y * f / v.z + 1) / 2 * Screen.height, v.z);
		}
	}

	public class Material {
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public Material material = new Material();
		internal override Component Copy () {
			Renderer r = (Renderer)base.Copy();
			r.material = new Material { color = material.color, mainTextureOffset = material.mainTextureOffset };
			return r;
		}
	}

	public class GUITexture : Behaviour {
		public Texture texture;
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		// the clips playing, read by the host
		public List<string> playing = new List<string>();

		public void AddClip (AnimationClip clip, string newName) => clips[newName] = clip;

		// only that clip plays
		public void Play (string animation) {
			playing.Clear();
			Blend(animation);
		}

		// plays beside the others
		public void Blend (string animation) {
			if (clips.ContainsKey(animation) && !playing.Contains(animation)) playing.Add(animation);
		}

		internal override Component Copy () {
			Animation a = (Animation)base.Copy();
			a.clips = new Dictionary<string, AnimationClip>(clips);
			a.playing = new List<string>(playing);
			return a;
		}
	}

	// art is a blank placeholder that the host names
	public class AnimationClip : Object {}
	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class Font : Object {}

	public class GUISkin : Object {
		public GUIStyle box = new GUIStyle();
	}

	public class GUIStyleState {
		public Color textColor = Color.black;
	}

	public enum TextAnchor { UpperLeft }
	public enum ScaleMode { StretchToFill }

	public class GUIStyle {
		public TextAnchor alignment;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}
}
