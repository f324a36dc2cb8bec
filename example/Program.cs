// Plays the engine's part: builds the five scenes in code, runs the frames and reads the pad on
// slot One from typed lines, "N [A] [Back] [LX=v] [LY=v] [RX=v] [RY=v]" for N frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using XInputDotNetPure;

public static class Program {
	/// <summary>
	/// Behaviours whose Start has run; Load clears it with the scene so the new scene's behaviours
	/// get Start again.
	/// </summary>
	static HashSet<Component> started = new HashSet<Component> ();

	public static void Main () {
		Load (0);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			if (line.Trim () == "")
				continue;
			int frames = Read (line);
			for (int i = 0; i < frames; i++)
				Frame ();
			// Output comes once per input line, after all of its frames, not after each frame.
			Print ();
		}
	}

	/// <summary>
	/// Sets the pad on slot One from a line and returns its number of frames.
	/// </summary>
	public static int Read (string line) {
		// The first word is the frame count, parsed last; "10 A LX=-1" presses A, sets the left
		// stick X to -1 and returns 10.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// A fresh state for each line: anything not named is released or centred, so holding A
		// over several lines means repeating it.
		GamePadState pad = new GamePadState ();
		pad.IsConnected = true;
		foreach (string word in words.Skip (1)) {
			if (word == "A") {
				pad.Buttons.A = ButtonState.Pressed;
			} else if (word == "Back") {
				pad.Buttons.Back = ButtonState.Pressed;
			} else {
				// Any other word must be a three-character prefix and a number with a dot for
				// decimals; a shorter word throws, values are not clamped, and a prefix not listed
				// below is parsed but set nowhere.
				float value = float.Parse (word.Substring (3), CultureInfo.InvariantCulture);
				switch (word.Substring (0, 3)) {
					case "LX=": pad.ThumbSticks.Left.X = value; break;
					case "LY=": pad.ThumbSticks.Left.Y = value; break;
					case "RX=": pad.ThumbSticks.Right.X = value; break;
					case "RY=": pad.ThumbSticks.Right.Y = value; break;
				}
			}
		}
		GamePad.SetState (PlayerIndex.One, pad);
		return int.Parse (words[0]);
	}

	public static void Frame () {
		// A fixed step, so N frames stand for N × 0.02 s of game time; 50 frames are one second.
		Time.deltaTime = 0.02f;
		// Gathered before any script runs because Update may add objects to GameObject.live or
		// remove them; objects made in this frame get Start and Update next frame. Order follows
		// object creation, then component order.
		List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		foreach (GameObject go in GameObject.live)
			if (go.activeSelf)
				behaviours.AddRange (go.components.OfType<MonoBehaviour> ());
		// All Starts of a frame run before any Update, each once, in the first frame its object is
		// active.
		foreach (MonoBehaviour behaviour in behaviours)
			if (started.Add (behaviour))
				Call (behaviour, "Start");
		foreach (MonoBehaviour behaviour in behaviours)
			Call (behaviour, "Update");
		// Movement follows all Updates, so a velocity set in Update moves the object in the same
		// frame: (8, 8, 0) moves it by (0.16, 0.16, 0).
		foreach (GameObject go in GameObject.live) {
			Rigidbody body = (Rigidbody)go.GetComponent (typeof (Rigidbody));
			if (go.activeSelf && body != null)
				go.transform.position += body.velocity * Time.deltaTime;
		}
		// A scene asked for in this frame is built only after every script and the movement step,
		// so the frame finishes on the old scene.
		if (Application.levelToLoad >= 0)
			Load (Application.levelToLoad);
	}

	static void Call (MonoBehaviour behaviour, string name) {
		// Non-public included, so private Start and Update are found; a behaviour without the
		// method is skipped, and the call passes no arguments.
		MethodInfo method = behaviour.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method != null)
			method.Invoke (behaviour, null);
	}

	/// <summary>
	/// Scenes in build order: 0 start screen, 1 to 3 levels, 4 end screen.
	/// </summary>
	public static void Load (int level) {
		GameObject.live.Clear ();
		Material.live.Clear ();
		started.Clear ();
		Application.levelCount = 5;
		Application.loadedLevel = level;
		// Reset so the request that led here is not applied again at the end of the next frame.
		Application.levelToLoad = -1;
		if (level == 0) {
			GameObject levelText = new GameObject ("LevelText");
			levelText.AddComponent<Text> ().text = "< 1 >";
			new GameObject ("Start").AddComponent<StartScript> ().levelTextNr = levelText;
			Player (true);
		} else if (level == 4) {
			new GameObject ("End").AddComponent<EndGameScript> ();
		} else {
			GameObject levelObject = new GameObject ("Level");
			levelObject.AddComponent<DefaultScript> ();
			levelObject.AddComponent<NextLevelScript> ();
			GameObject levelNr = Place ("LevelNr", 0, 8);
			levelNr.AddComponent<TextMesh> ();
			levelNr.AddComponent<LevelNrScript> ();
			// Each cursor is two units across from its block: CursorX at x 0 against BlockUp at x
			// 2, CursorY at y 0 against BlockRight at y 2.
			GameObject cursorX = Cursor ("CursorX", 0, -8, PlayerCursor.AXIS.X, PlayerCursor.DIRECTION.UP);
			GameObject cursorY = Cursor ("CursorY", -8, 0, PlayerCursor.AXIS.Y, PlayerCursor.DIRECTION.RIGHT);
			Block ("BlockUp", 2, -6, new Vector3 (0, 1, 0), cursorX);
			Block ("BlockRight", -6, 2, new Vector3 (1, 0, 0), cursorY);
			Player (false);
		}
	}

	static GameObject Place (string name, float x, float y) {
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, 0);
		return go;
	}

	static GameObject Cursor (string name, float x, float y, PlayerCursor.AXIS axis, PlayerCursor.DIRECTION dir) {
		GameObject go = Place (name, x, y);
		PlayerCursor cursor = go.AddComponent<PlayerCursor> ();
		cursor.axis = axis;
		cursor.dir = dir;
		return go;
	}

	static void Block (string name, float x, float y, Vector3 direction, GameObject cursor) {
		GameObject go = Place (name, x, y);
		go.AddComponent<Rigidbody> ();
		MoveBlock block = go.AddComponent<MoveBlock> ();
		block.Direction = direction;
		block.CorrespondingCursor = cursor;
	}

	static void Player (bool startScreen) {
		GameObject trail = new GameObject ("Trail");
		trail.AddComponent<Renderer> ().sharedMaterial = new Material (new Color (1, 1, 1, 1));
		trail.AddComponent<TrailScript> ();
		// Inactive, so no Start or Update runs on it and Print skips it; the player script only
		// receives it as trailObject.
		trail.SetActive (false);
		GameObject player = Place ("Player", 0, 0);
		player.AddComponent<Rigidbody> ();
		PlayerBlockScript script = player.AddComponent<PlayerBlockScript> ();
		script.StartScreen = startScreen;
		script.trailObject = trail;
	}

	static void Print () {
		Console.WriteLine ("Scene " + Application.loadedLevel);
		foreach (GameObject go in GameObject.live) {
			if (!go.activeSelf)
				continue;
			Vector3 p = go.transform.position;
			// For example, the start screen's text object prints "LevelText (0.00, 0.00, 0.00) < 1
			// >".
			string line = string.Format (CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00}, {3:0.00})", go.name, p.x, p.y, p.z);
			Text text = (Text)go.GetComponent (typeof (Text));
			TextMesh textMesh = (TextMesh)go.GetComponent (typeof (TextMesh));
			Renderer renderer = (Renderer)go.GetComponent (typeof (Renderer));
			if (text != null)
				line += " " + text.text;
			if (textMesh != null)
				line += " " + textMesh.text;
			if (renderer != null)
				line += string.Format (CultureInfo.InvariantCulture, " alpha {0:0.00}", renderer.sharedMaterial.color.a);
			Console.WriteLine (line);
		}
	}
}
