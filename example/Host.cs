// The host: plays the engine's part. It starts scene 0, turns a player's commands into the
// engine's input and frames, and prints what the screen shows. No rule of the game lives here.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host {

	public static void Main(string[] args) {
		// Each option takes the argument after it; without --platform the game runs as Android,
		// and without --prefs no file backs PlayerPrefs.
		int i = Array.IndexOf(args, "--platform"), p = Array.IndexOf(args, "--prefs");
		Start(i < 0 ? "Android" : args[i + 1], p < 0 ? null : args[p + 1]);
		Show();
		// Reads commands until standard input ends or the game calls Application.Quit; each
		// command is echoed, run, and then the screen is printed again.
		for (string line; !Application.quit && (line = Console.ReadLine()) != null; ) {
			Console.WriteLine("> " + line);
			Do(line);
			Show();
		}
	}

	public static void Start(string platform, string prefs) {
		// Enum.Parse throws for a platform name that RuntimePlatform does not define.
		Application.platform = Enum.Parse<RuntimePlatform>(platform);
		// Resets the engine's static state, so Start can be called again for a fresh game, as the
		// tests do for each case.
		Application.quit = false;
		PlayerPrefs.Load(prefs);
		Time.timeScale = 1;
		Input.held.Clear();
		Input.acceleration = default;
		// Registration has to come first: LoadLevel only marks a request, and the end of the next
		// frame clears the scene and calls the builder set here.
		Scenes.Register();
		Application.LoadLevel(0);
		// The first frame removes whatever scene was left and builds scene 0; the second runs
		// Game_Controller's Start, which instantiates the main menu, whose own Start methods wait
		// for the next frame.
		Frames(2);
	}

	/// <summary>The active object of that name, or null.</summary>
	public static GameObject Find(string name) => GameObject.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

	/// <summary>Runs one command's frames, then two more, so that what it opens has started.</summary>
	public static void Do(string line) {
		// Empty entries are dropped, so repeated spaces between words do no harm.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Numbers are read in the invariant culture, so "0.5" parses the same under any locale.
		float At(int k) => float.Parse(w[k], System.Globalization.CultureInfo.InvariantCulture);
		// The third word is parsed whenever it is present, so for tap and swipe a coordinate is
		// read here as an int; only key uses the result.
		int count = w.Length > 2 ? int.Parse(w[2]) : 1;
		switch (w[0]) {
			case "tap":
				// A tap is one Began frame followed by one Ended frame at the same point.
				Touch(TouchPhase.Began, At(1), At(2));
				Touch(TouchPhase.Ended, At(1), At(2));
				break;
			case "swipe":
				// A swipe begins at X1, moves to X2 and ends there, all at height Y, with one
				// frame per phase.
				Touch(TouchPhase.Began, At(1), At(3));
				Touch(TouchPhase.Moved, At(2), At(3));
				Touch(TouchPhase.Ended, At(2), At(3));
				break;
			case "press":
				// Only an active object is found; its onClick runs at once, with no frame in
				// between.
				var button = Find(w[1])?.GetComponent<Button>();
				if (button == null) Console.WriteLine("no button " + w[1] + " shows");
				else button.onClick();
				break;
			case "key":
			case "jump":
				// jump holds Jump for exactly one frame, key holds the named key for count frames;
				// after the key is cleared, the first settling frame sees GetKeyUp.
				Input.held.Add(w[0] == "jump" ? "Jump" : w[1]);
				Frames(w[0] == "jump" ? 1 : count);
				Input.held.Clear();
				break;
			case "tilt":
				// Only x is set, and the tilt stays until another tilt changes it.
				Input.acceleration = new Vector3(At(1), 0, 0);
				break;
			case "road":
				// Hands the first active road collider to OnTriggerEnter2D on every active object
				// with a Back_Collider_Script; the matches are copied to a list first, so a
				// handler that changes the scene does not break the loop.
				var road = GameObject.FindGameObjectsWithTag("road").FirstOrDefault()?.GetComponent<Collider2D>();
				foreach (var g in GameObject.scene.Where(g => g.activeInHierarchy && g.GetComponent<Back_Collider_Script>() != null).ToList())
					g.SendMessage("OnTriggerEnter2D", road);
				break;
			case "wait":
				Frames(w.Length > 1 ? int.Parse(w[1]) : 1);
				break;
			default:
				Console.WriteLine("commands: tap X Y, swipe X1 X2 Y, press NAME, key NAME [N], jump, tilt X, road, wait N");
				break;
		}
		// An object created during the command's last frame is missing from that frame's list, so
		// it gets its Start and first Update on the next frame.
		Frames(2);
	}

	static void Frames(int n) {
		for (int k = 0; k < n; k++) Engine.Frame();
	}

	/// <summary>A touch on a phone, the left mouse button elsewhere, for one frame.</summary>
	static void Touch(TouchPhase phase, float x, float y) {
		var position = new Vector2(x, y);
		// Android and iPhone get a single touch; every other platform maps the touch to mouse
		// button 0, held from Began until Ended.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			Input.touches = new[] { new Touch { phase = phase, position = position } };
		} else {
			Input.mousePosition = position;
			if (phase == TouchPhase.Began) Input.held.Add("mouse0");
			if (phase == TouchPhase.Ended) Input.held.Remove("mouse0");
		}
		Engine.Frame();
		// Clearing the touches after the frame means each phase is seen exactly once.
		Input.touches = new Touch[0];
	}

	public static void Show() {
		Console.WriteLine($"camera x {Camera.main.transform.position.x:0.##}, time {(Time.timeScale > 0 ? "runs" : "stopped")}");
		// Only active root objects are listed here; their children are printed by the recursive
		// Show beneath them.
		foreach (var g in GameObject.scene.Where(g => g.transform.parent == null && g.activeSelf).ToList()) Show(g.transform, "  ");
	}

	static void Show(Transform t, string indent) {
		// Components with a blank description are left out, so an object with nothing to show
		// prints just its name.
		var shows = t.GetComponents<Component>().Select(c => Describe(c).Trim()).Where(s => s != "");
		Console.WriteLine(indent + t.name + (shows.Any() ? ": " + string.Join(", ", shows) : ""));
		// A child that is inactive in itself is skipped along with its whole subtree.
		foreach (Transform child in t)
			if (child.gameObject.activeSelf) Show(child, indent + "  ");
	}

	static string Describe(Component c) {
		// The order of the cases matters: SpriteRenderer must be tested before Renderer, which
		// would match it too.
		switch (c) {
			case Transform t:
				var s = t.localScale;
				// Scale is shown only when x or y differs from 1, and the turn only when it is not
				// zero.
				return (s.x == 1 && s.y == 1 ? "" : "scale " + s) + (t.angle == 0 ? "" : $" turned {t.angle:0}°");
			case GUIText text: return $"\"{text.text}\"" + (text.fontSize > 0 ? " size " + text.fontSize : "");
			case Text text: return $"\"{text.text}\"" + (text.fontSize > 0 ? " size " + text.fontSize : "");
			case SpriteRenderer r: return r.sprite == null ? "" : "sprite " + r.sprite.name;
			case Renderer r: return r.sortingOrder == 0 ? "" : "drawn at order " + r.sortingOrder;
			case Image image: return image.sprite == null ? "" : "sprite " + image.sprite.name;
			case GUITexture area:
				// An area whose max.x is 0 counts as having no tap rectangle.
				return (area.texture == null ? "" : "texture " + area.texture.name) + (area.max.x == 0 ? "" : $" tap area {area.min.x}..{area.max.x} x {area.min.y}..{area.max.y}");
			case AudioSource sound: return sound.isPlaying ? "sound playing" : "";
			case HingeJoint2D joint: return $"motor {joint.motor.motorSpeed:0} torque {joint.motor.maxMotorTorque:0}";
			// Adding 0 turns a negative zero into a positive one, so a still body prints 0 and not
			// -0.
			case Rigidbody2D body: return $"spin {body.angularVelocity + 0:0}°/s" + (body.velocity.y == 0 ? "" : " pushed up " + body.velocity.y);
			case Button: return "[button]";
			default: return "";
		}
	}
}
