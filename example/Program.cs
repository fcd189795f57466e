using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game at the scene named as its argument (Splash by default) and runs it at 60 frames a second of
/// game time as the commands typed on standard input say.
/// </summary>
public static class Host {
	public static void Main(string[] args) {
		Start(args.Length > 0 ? args[0] : "Splash");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && Command(line)) {
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Loads the scene with the pointer off the screen.
	/// </summary>
	public static void Start(string scene) {
		Scenes.Register();
		Engine.Point(new Vector3(1000, 1000, 0));
		Application.LoadLevel(scene);
		Frame();
	}

	static void Frame() {
		Engine.Frame(1 / 60f);
	}

	/// <summary>
	/// Runs one typed command; false once the game is to end.
	/// </summary>
	public static bool Command(string line) {
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : null;
		switch (words[0]) {
		case "wait":
			for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60); i > 0 && !Engine.quit; i--) {
				Frame();
			}
			break;
		case "press":
			Engine.Press(Enum.Parse<KeyCode>(arg));
			break;
		case "release":
			Engine.Release(Enum.Parse<KeyCode>(arg));
			break;
		case "tap":
			Engine.Press(Enum.Parse<KeyCode>(arg));
			Frame();
			Engine.Release(Enum.Parse<KeyCode>(arg));
			Frame();
			break;
		case "click":
			if (PointAt(arg)) {
				Engine.PressButton();
				Frame();
				Engine.ReleaseButton();
				Frame();
			}
			break;
		case "hold":
			Engine.PressButton();
			Frame();
			PointAt(arg);
			Frame();
			break;
		case "drop":
			Engine.ReleaseButton();
			Frame();
			break;
		case "type":
			Engine.Type(arg);
			Frame();
			break;
		case "show":
			foreach (GameObject go in Engine.Objects) {
				if (arg == null || go.name == arg) {
					Console.WriteLine(Describe(go));
				}
			}
			break;
		case "quit":
			return false;
		case "":
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
		return !Engine.quit;
	}

	static bool PointAt(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) {
			Console.WriteLine("no object " + name);
			return false;
		}
		Engine.Point(go.transform.position);
		return true;
	}

	static string Describe(GameObject go) {
		Vector3 p = go.transform.position;
		string line = string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.#}, {2:0.#})", go.name, p.x, p.y);
		OTSprite sprite = go.GetComponent<OTSprite>();
		if (sprite != null) {
			OTAnimatingSprite animating = sprite as OTAnimatingSprite;
			OTTextSprite text = sprite as OTTextSprite;
			line += (animating != null && animating.animationFrameset != null ? " " + animating.animationFrameset : "") + " frame " + sprite.frameIndex + " alpha " + sprite.alpha.ToString("0.##", CultureInfo.InvariantCulture);
			line += text != null ? " \"" + (text.text ?? "").Replace("\n", " | ") + "\"" : "";
		}
		return line;
	}
}
