// Stand-in for the Unity engine (see Engine.cs): sound, animation, sprites and textures keep what
// they were told and report it; OnGUI calls are recorded; PlayerPrefs and Resources read files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public float volume = 1, pitch = 1;
		bool playing;
		float playAt;

		public bool isPlaying { get { return playing && Time.time >= playAt; } }
		public void Play() { PlayDelayed(0); }
		public void PlayDelayed(float delay)
		{
			playing = true;
			playAt = Time.time + delay;
			Engine.Say("sound " + (clip ? clip.name : "(none)") + " on " + name + (delay > 0 ? " after " + delay + " s" : ""));
		}
		public void PlayOneShot(AudioClip shot) { Engine.Say("sound " + (shot ? shot.name : "(none)") + " on " + name); }
		public void Stop() { playing = false; }
		public override string State() { return string.Format("audio {0} volume {1:F2} pitch {2:F2}{3}", clip ? clip.name : "-", volume, pitch, isPlaying ? " playing" : ""); }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4 }

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public int layer;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public WrapMode wrapMode;
		public string playing;

		public AnimationState this[string clip] {
			get {
				// Any name gets a new state on first use; Unity gives null for a clip the
				// component does not hold.
				if (!states.ContainsKey(clip)) states[clip] = new AnimationState();
				return states[clip];
			}
		}
		/// <summary>
		/// Only records the name and always returns true; Unity returns false when there is no clip
		/// by that name to play.
		/// </summary>
		public bool Play(string clip) { playing = clip; Engine.Say("animation " + clip + " on " + name); return true; }
		/// <summary>
		/// Switches at once and ignores fadeLength, where Unity blends over that many seconds.
		/// </summary>
		public void CrossFade(string clip, float fadeLength) { Play(clip); }
		public override string State() { return "animation " + (playing ?? "-") + (enabled ? "" : " (off)"); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public override string State() { return GetType().Name + (enabled ? "" : " (off)"); }
	}

	public class MeshRenderer : Renderer { }

	public class Sprite : Object { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public override string State() { return string.Format("sprite {0} alpha {1:F2}{2}", sprite ? sprite.name : "-", color.a, enabled ? "" : " (off)"); }
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
		public override string State() { return string.Format("text '{0}' alpha {1:F2}", text, color.a); }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle();
	}

	// Records each call for the host; a button is clicked when the mouse is released inside it.
	public static class GUI
	{
		public static int depth;
		public static bool enabled;
		public static GUISkin skin;

		internal static void Begin() { enabled = true; skin = null; depth = 0; }

		static void Record(string what) { Engine.gui.Add(what + (enabled ? "" : " (off)")); }

		public static void DrawTexture(Rect position, Texture image) { Record("texture " + (image ? image.name : "-") + " " + position); }
		public static void Label(Rect position, string text) { Record("label '" + text + "' " + position); }

		public static bool Button(Rect position, string text)
		{
			Texture2D look = skin != null ? skin.button.normal.background : null;
			Record("button " + (look ? look.name : "-") + (text.Length > 0 ? " '" + text + "'" : "") + " " + position);
			Vector3 m = Input.mousePosition;
			// Screen.height - m.y turns the bottom-up mouse y into the GUI's top-down y. A release
			// inside counts as a click even if the press began elsewhere, which Unity does not
			// accept.
			return enabled && Input.up && position.Contains(new Vector2(m.x, Screen.height - m.y));
		}
	}

	// Loads from the Resources folder beside the game: PNG as Texture2D or GUISkin, WAV as AudioClip.
	public static class Resources
	{
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(root, path) + (type == typeof(AudioClip) ? ".wav" : ".png");
			if (!File.Exists(file)) return null;
			string name = Path.GetFileName(path);
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			byte[] png = File.ReadAllBytes(file);
			// Only the size is read, from the width and height fields of the PNG header; no pixels
			// are decoded, unlike a Unity texture.
			Texture2D texture = new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = name };
			if (type == typeof(Texture2D)) return texture;
			GUISkin skin = new GUISkin { name = name };
			skin.button.normal.background = skin.button.active.background = texture;
			return skin;
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
	}

	// Int and string keys; Save writes them to the file at path, one "int KEY VALUE" or
	// "string KEY VALUE" a line.
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static string path;

		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		public static IEnumerable<string> Lines() { return values.Select(v => (v.Value is int ? "int " : "string ") + v.Key + " " + v.Value); }

		public static void Save()
		{
			if (path != null) File.WriteAllLines(path, Lines());
		}

		public static void Load()
		{
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path)) {
				string[] p = line.Split(new[] { ' ' }, 3);
				if (p.Length < 3) continue;
				if (p[0] == "int") values[p[1]] = int.Parse(p[2]);
				else values[p[1]] = p[2];
			}
		}
	}
}
