// The Player does the Unity player's part for the game's scripts on the engine stand-in: it builds
// each level's scene in code (Levels.cs), runs frames at 60 a second, takes commands on standard
// input, one a line, and prints what the game does. Start: dotnet run --project Player -- [LEVEL] [PLATFORM] [WIDTHxHEIGHT]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player
{
	/// <summary>
	/// This counts the Engine.events already printed; Engine.Load adds to the list without clearing
	/// it, so the count stays valid across levels.
	/// </summary>
	static int printed;
	/// <summary>
	/// These are the GUI lines last printed, compared with each frame's lines to print what came
	/// and went.
	/// </summary>
	static List<string> shownGui = new List<string>();
	/// <summary>
	/// This records whether the current game over was already announced, so it prints once.
	/// </summary>
	static bool overShown;

	public static void Main(string[] args)
	{
		// The invariant culture makes floats parse and print with a dot.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Reset comes first because it sets the 800 by 480 screen, the WindowsEditor platform and
		// empty prefs, which the arguments and the prefs file then override. For example,
		// "1280x720" gives width 1280 and height 720.
		Engine.Reset();
		if (args.Length > 1) Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[1], true);
		if (args.Length > 2) {
			Screen.width = int.Parse(args[2].Split('x')[0]);
			Screen.height = int.Parse(args[2].Split('x')[1]);
		}
		PlayerPrefs.path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "player.prefs";
		PlayerPrefs.Load();
		Levels.Register();
		Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
		Report();
		string line;
		// Blank lines and lines starting with # are skipped. A malformed command prints the usage
		// line and the loop goes on, but other exceptions end the program.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			try {
				Command(w);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is InvalidOperationException) {
				Console.WriteLine("? " + line + " (commands: wait, click, hold, touch, key, tilt, move, level, show, prefs)");
			}
		}
		PlayerPrefs.Save();
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Command(string[] w)
	{
		switch (w[0]) {
		case "wait": Frames(F(w[1])); break;
		case "click":
			// Commands count y from the top, while the engine's mouse counts from the bottom, so
			// on 480 rows click 700 390 presses at y 90. The press and the release each take one
			// frame.
			Engine.Mouse(F(w[1]), Screen.height - F(w[2]), true);
			Frame();
			Engine.Mouse(F(w[1]), Screen.height - F(w[2]), false);
			Frame();
			break;
		case "hold":
			Engine.Mouse(F(w[1]), Screen.height - F(w[2]), true);
			Held(Describe(), F(w[3]));
			Engine.Mouse(F(w[1]), Screen.height - F(w[2]), false);
			Frame();
			break;
		case "touch":
			// The touch is Began for one frame, Stationary for the held time and Ended for one
			// frame, and then it is cleared.
			List<string> before = Describe();
			Touch touch = new Touch { position = new Vector2(F(w[1]), Screen.height - F(w[2])), phase = TouchPhase.Began };
			Engine.Touches(touch);
			Frame();
			touch.phase = TouchPhase.Stationary;
			Engine.Touches(touch);
			Held(before, F(w[3]));
			touch.phase = TouchPhase.Ended;
			Engine.Touches(touch);
			Frame();
			Engine.Touches();
			break;
		case "key":
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
			Engine.Key(key, true);
			Frame();
			Engine.Key(key, false);
			Frame();
			break;
		case "tilt": Engine.Tilt(F(w[1])); break;
		case "move":
			// An unknown name makes First throw InvalidOperationException, which Main reports as a
			// bad command.
			GameObject g = Engine.All().First(o => o.name == w[1]);
			g.transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4]));
			break;
		case "level": Engine.Load(int.Parse(w[1])); Report(); break;
		case "show": Show(); break;
		case "prefs":
			foreach (string p in PlayerPrefs.Lines()) Console.WriteLine(p);
			break;
		default: throw new FormatException();
		}
	}

	static void Frames(float seconds)
	{
		// The time is rounded to whole frames, at least one: wait 0.5 runs 30 frames, and wait 0
		// runs 1.
		int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
		for (int i = 0; i < frames && !Engine.quit; i++) Frame();
	}

	static void Frame()
	{
		Engine.Frame();
		Report();
	}

	// Prints what happened since the last report: events, the game's end, GUI that came and went.
	static void Report()
	{
		for (; printed < Engine.events.Count; printed++) {
			Console.WriteLine(Engine.events[printed]);
			// A new level forgets the old GUI, so its GUI prints only as additions. It also stops
			// this report announcing a game over, because the static flags may still hold the
			// previous level's state.
			if (Engine.events[printed].StartsWith("level ")) { shownGui.Clear(); overShown = true; }
		}
		if (GamePlayScript.isGameOver && !overShown && GameObject.FindWithTag("GamePlay"))
			Console.WriteLine(GamePlayScript.isCrashed ? "game over: crash" : "game over: parked");
		overShown = GamePlayScript.isGameOver;
		// Except compares distinct lines, so a GUI call repeated within a frame prints once.
		foreach (string gone in shownGui.Except(Engine.gui)) Console.WriteLine("gui - " + gone);
		foreach (string come in Engine.gui.Except(shownGui)) Console.WriteLine("gui + " + come);
		shownGui = Engine.gui.ToList();
	}

	// The active objects, each collider's pixel to click through the camera that sees it, and the last frame's GUI.
	static void Show()
	{
		foreach (string line in Describe()) Console.WriteLine(line);
		foreach (string call in Engine.gui) Console.WriteLine("gui " + call);
	}

	static List<string> Describe()
	{
		List<string> lines = new List<string>();
		Camera[] cameras = Engine.All().Where(o => o.activeInHierarchy && o.GetComponent<Camera>()).Select(o => o.GetComponent<Camera>()).ToArray();
		foreach (GameObject g in Engine.All().Where(o => o.activeInHierarchy)) {
			Transform t = g.transform;
			string line = g.name + (g.tag != "Untagged" ? " [" + g.tag + "]" : "") + " at " + t.position + " scale " + t.localScale + " rotation " + t.eulerAngles;
			BoxCollider box = g.GetComponent<BoxCollider>();
			if (box && box.enabled) {
				Vector3 centre = t.position + Vector3.Scale(box.center, t.lossyScale);
				foreach (Camera c in cameras) {
					Vector3 p = c.WorldToScreenPoint(centre);
					// The first active camera that has the collider's centre on screen and in
					// front (z > 0) gives the pixel, with y turned back to count from the top.
					if (p.x >= 0 && p.x < Screen.width && p.y >= 0 && p.y < Screen.height && p.z > 0) {
						line += string.Format(" click {0:F0} {1:F0}", p.x, Screen.height - p.y);
						break;
					}
				}
			}
			foreach (string state in g.GetComponents<Component>().Select(c => c.State()).Where(s => s != null))
				line += "; " + state;
			lines.Add(line);
		}
		return lines;
	}

	// Runs the frames of a hold or a touch, then prints the objects that changed since `before`.
	static void Held(List<string> before, float seconds)
	{
		Frames(seconds);
		// Lines identical to the snapshot drop out, so only objects that moved or changed state
		// print.
		foreach (string line in Describe().Except(before)) Console.WriteLine("held: " + line);
	}
}
