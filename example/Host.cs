// The start: plays Unity's part, loading the level and running frames from typed commands.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Host {
	public static void Main () {
		// Load runs one frame, so a first command that runs no frames, such as look, still answers
		// with the opening GUI.
		Load();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			Console.Write(Run(line));
		}
	}

	public static void Load () {
		// Clearing the level list and axes first lets Load be called again for each test without
		// keeping the last level or held input.
		Engine.levels.Clear();
		Engine.levels.Add(Level.Build);
		Input.axes.Clear();
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Application.LoadLevel(0);
		Engine.Frame();
	}

	static void Frames (float count) {
		// The count is a float, so a fraction rounds up: 2.5 runs frames 0, 1 and 2.
		for (int i = 0; i < count; i++) {
			Engine.Frame();
		}
	}

	// One command; it answers with what OnGUI drew in the last frame.
	public static string Run (string line) {
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A word that is not a number becomes 1, and Number gives 1 for a missing word, so fire
		// alone fires for one frame.
		float[] number = Array.ConvertAll(word, w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 1);
		float Number (int i) { return i < word.Length ? number[i] : 1; }
		string answer = "";
		switch (word.Length > 0 ? word[0] : "") {
		case "move":
			Input.axes["Horizontal"] = Number(1);
			Input.axes["Vertical"] = Number(2);
			Frames(Number(3));
			break;
		case "aim":
			Input.mousePosition = new Vector3(Number(1), Screen.height - Number(2), 0);
			Frames(1);
			break;
		case "fire":
			Input.axes["Fire1"] = 1;
			Frames(Number(1));
			break;
		case "click":
			// The click lasts one frame and is cleared before a second, so a button sees it once
			// and the answer shows the GUI after it reacted.
			Input.click = new Vector2(Number(1), Number(2));
			Frames(1);
			Input.click = null;
			Frames(1);
			break;
		case "wait":
			Frames(Number(1));
			break;
		case "send":
			GameObject target = word.Length > 2 ? Engine.scene.Find(obj => obj.name == word[1]) : null;
			if (target == null) {
				goto default;
			}
			try {
				target.SendMessage(word[2], word.Length > 3 ? word[3] : null);
			} catch (TargetInvocationException error) { // as in Unity, a script's error is shown and the game goes on
				answer += error.InnerException.Message + "\n";
			}
			break;
		case "look":
			answer += Look();
			break;
		default:
			return "commands: move H V [N], aim X Y, fire [N], click X Y, wait [N], send NAME MESSAGE [ARG], look\n";
		}
		// Held input lasts only for this command's frames; the help path returns before this
		// clear.
		Input.axes.Clear();
		foreach (GUI.Drawn item in GUI.drawn) {
			answer += item + "\n";
		}
		return answer;
	}

	static string Look () {
		string seen = "";
		foreach (GameObject obj in Engine.scene) {
			Renderer renderer = obj.GetComponent<Renderer>();
			if (obj.active && obj.components.Exists(c => c is Collider || c is Renderer || c is MonoBehaviour)) {
				seen += $"{obj.name} [{obj.tag}] at {obj.transform.position} turned {obj.transform.eulerAngles}" + (renderer != null ? " colour " + renderer.material.color : "") + "\n";
			}
			// Sounds are listed from every object, even inactive ones, while playing above zero
			// volume.
			foreach (AudioSource source in obj.components.FindAll(c => c is AudioSource)) {
				if (source.isPlaying && source.volume > 0) {
					seen += $"sound {source.playing.name} from {obj.name} at volume {source.volume:0.##}\n";
				}
			}
		}
		return seen;
	}
}
