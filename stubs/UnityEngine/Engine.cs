// Stand-in for the Unity engine. Unity is a host program that no registry serves, so this
// assembly holds only what the game's scripts use, doing its plain work: scene objects, the frame
// loop, input, simple raycasts and overlaps, OnGUI recording, PlayerPrefs and Resources. It has no
// vehicle physics and no renderer. Engine is its own API for the host (the Player) and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> coroutines = new List<Routine>();
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static int pendingLevel = -1;

		// What the game did, in order: levels loaded, sounds, animations, URLs, ads, the quit.
		public static readonly List<string> events = new List<string>();
		// The GUI calls of the last frame, as the host prints them.
		public static readonly List<string> gui = new List<string>();
		public static bool quit;

		public static void Say(string what) { events.Add(what); }
		public static void Register(int level, Action build) { levels[level] = build; }

		internal static IEnumerable<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }
		public static IEnumerable<GameObject> All() { return objects.ToList(); }
		internal static void Remove(GameObject g)
		{
			objects.Remove(g);
			foreach (Transform child in g.transform) Object.Destroy(child.gameObject);
		}

		public static void Reset()
		{
			Clear();
			events.Clear();
			quit = false;
			pendingLevel = -1;
			Time.time = 0;
			Input.Clear();
			Screen.width = 800;
			Screen.height = 480;
			Application.platform = RuntimePlatform.WindowsEditor;
			PlayerPrefs.DeleteAll();
		}

		static void Clear()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			gui.Clear();
			Physics.touching.Clear();
			Time.timeSinceLevelLoad = 0;
		}

		// Loads a level as Application.LoadLevel does at the end of a frame.
		public static void Load(int level)
		{
			Clear();
			pendingLevel = -1;
			Say("level " + level);
			Action build;
			if (levels.TryGetValue(level, out build)) build();
		}

		static List<MonoBehaviour> Scripts()
		{
			return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
		}

		static bool Live(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

		public static void Frame()
		{
			// deltaTime is always exactly 1/60 here, whereas Unity measures each frame's real
			// duration.
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			Time.timeSinceLevelLoad += FrameTime;
			Physics.Step();
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour m in scripts)
				if (!m.started && Live(m)) { m.started = true; m.Call("Start"); }
			foreach (MonoBehaviour m in scripts)
				if (m.started && Live(m)) m.Call("Update");
			foreach (Routine r in coroutines.ToList())
				if (coroutines.Contains(r) && Time.time >= r.wakeAt - 1e-4f) Step(r);
			coroutines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
			gui.Clear();
			foreach (MonoBehaviour m in Scripts())
				if (m.started) { GUI.Begin(); m.Call("OnGUI"); }
			Input.EndFrame();
			if (pendingLevel >= 0) Load(pendingLevel);
		}

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames && !quit; i++) Frame();
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Routine r = new Routine { owner = owner, routine = routine, method = method };
			coroutines.Add(r);
			Step(r);
			return new Coroutine();
		}

		static void Step(Routine r)
		{
			if (!r.routine.MoveNext()) { coroutines.Remove(r); return; }
			WaitForSeconds w = r.routine.Current as WaitForSeconds;
			r.wakeAt = Time.time + (w != null ? w.seconds : FrameTime / 2);
		}

		internal static void LoadLater(int level) { pendingLevel = level; }

		// Input from the host: the mouse (origin bottom-left), keys, touches and the tilt.
		public static void Mouse(float x, float y, bool held)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			if (held && !Input.held) Input.down = true;
			if (!held && Input.held) Input.up = true;
			Input.held = held;
		}
		public static void Key(KeyCode key, bool down) { (down ? Input.keysDown : Input.keysUp).Add(key); }
		public static void Touches(params Touch[] touches) { Input.touches = touches.ToList(); }
		public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0, 0); }
	}

	class Routine
	{
		public MonoBehaviour owner;
		public IEnumerator routine;
		public string method;
		public float wakeAt;
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; }
		public static void LoadLevel(int index) { Engine.LoadLater(index); }
		/// <summary>
		/// Quit always sets quit and records it, while Unity ignores Application.Quit in the
		/// editor, which is the platform Reset chooses.
		/// </summary>
		public static void Quit() { Engine.quit = true; Engine.Say("quit"); }
		public static void OpenURL(string url) { Engine.Say("url " + url); }
	}

	public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

	public static class Screen
	{
		/// <summary>
		/// Width and height can be set here, unlike in Unity, where Screen.width and Screen.height
		/// are read-only.
		/// </summary>
		public static int width { get; set; }
		public static int height { get; set; }
		public static ScreenOrientation orientation { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public enum KeyCode { None = 0, Return = 13, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static bool held, down, up;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		internal static List<Touch> touches = new List<Touch>();

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// Only button 0 exists here, so other buttons always give false, unlike in Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		internal static void EndFrame()
		{
			down = up = false;
			keysDown.Clear();
			keysUp.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			held = false;
			touches.Clear();
			mousePosition = acceleration = Vector3.zero;
		}
	}
}
