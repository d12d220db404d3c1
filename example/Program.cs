/*
 * Starts the scenes, then reads commands from standard input one line at a time and passes each to
 * Run. After each command it prints what changed in the UI under the root Canvas. Print compares
 * against the snapshot kept in screen, which holds one five-slot array from State per object, and
 * canvas records which Canvas that snapshot belongs to. Blank lines and lines beginning with # are
 * skipped and print nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Runs the game from typed commands (wait SECONDS, click OBJECT METHOD [ARG], slide OBJECT
	/// VALUE, key NAME) and prints after each what changed on the screen under Canvas.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Snapshot from the last Print: slot 0 is "shown" or null, and slots 1 to 4 hold text,
		/// slider value, colour and scale, each null when absent.
		/// </summary>
		static Dictionary<GameObject, string[]> screen = new Dictionary<GameObject, string[]>();
		static GameObject canvas;
		/// <summary>
		/// Last printed hero line, so a hero that has not moved prints nothing.
		/// </summary>
		static string heroPlace;

		public static void Main(string[] args)
		{
			Scenes.Start(args);
			Console.WriteLine("Screen " + Screen.width + "x" + Screen.height);
			Print();
			string line;
			// The loop ends when input runs out or the game quits; PlayerPrefs are saved here only
			// in the first case.
			while (!Host.HasQuit && (line = Console.ReadLine()) != null)
			{
				string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length > 0 && !words[0].StartsWith("#"))
				{
					Console.WriteLine("> " + line.Trim());
					Run(words);
					Print();
				}
			}
			if (Host.HasQuit)
			{
				Console.WriteLine("Quit");
			}
			else
			{
				// The engine saves PlayerPrefs when the player closes.
				PlayerPrefs.Save();
			}
		}

		/// <summary>
		/// The last shown object of that name, as a tap reaches the button of the scene in view.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Host.SceneObjects.LastOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static void Run(string[] words)
		{
			bool onObject = words[0] == "click" || words[0] == "slide";
			GameObject target = onObject && words.Length > 1 ? Find(words[1]) : null;
			// The number is the word after the command, or after the object name for click and
			// slide: "wait 2.5" gives 2.5 and "slide HealthSlider 0.4" gives 0.4.
			string number = words.Length > (onObject ? 2 : 1) ? words[onObject ? 2 : 1] : null;
			bool isNumber = float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
			// A case whose guard fails falls through to the message below, so "wait x" prints
			// Unknown command.
			switch (words[0])
			{
				case "wait" when isNumber:
					Host.Run(value);
					return;
				case "key" when words.Length > 1 && Enum.TryParse(words[1], out KeyCode key):
					Host.Press(key);
					Host.Frame();
					return;
				case "click" when target != null && words.Length > 2:
					// Every word after the method is joined into one string argument; with no such
					// words the argument is null.
					target.SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
					Host.Frame();
					return;
				case "slide" when target != null && isNumber && target.GetComponent<Slider>() != null:
					target.GetComponent<Slider>().value = value;
					Host.Frame();
					return;
			}
			// The "No shown object" message only appears for click or slide naming an object that
			// Find cannot see.
			Console.WriteLine(onObject && words.Length > 1 && target == null ? "No shown object " + words[1] : "Unknown command");
		}

		/// <summary>
		/// Depth first, each parent before its children; the starting transform itself is not
		/// yielded.
		/// </summary>
		static IEnumerable<GameObject> Tree(Transform parent)
		{
			foreach (Transform child in parent)
			{
				yield return child.gameObject;
				foreach (GameObject o in Tree(child))
				{
					yield return o;
				}
			}
		}

		static string Path(GameObject o)
		{
			// The name path stops below Canvas, so Canvas/Panel/Button prints as Panel/Button.
			return o.transform.parent == null || o.transform.parent.gameObject.name == "Canvas" ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name;
		}

		static string Colour(Color c)
		{
			// Only exact red, green or white get a name; any other colour prints its four
			// components.
			return c == Color.red ? "red" : c == Color.green ? "green" : c == Color.white ? "white" : string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", c.r, c.g, c.b, c.a);
		}

		/// <summary>
		/// Shown, text, slider value, colour, and scale and place when scaled, of an object under
		/// Canvas.
		/// </summary>
		static string[] State(GameObject o)
		{
			Text text = o.GetComponent<Text>();
			Slider slider = o.GetComponent<Slider>();
			Image image = o.GetComponent<Image>();
			SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
			// An active object whose Text is disabled still counts as hidden.
			bool shown = o.activeInHierarchy && (text == null || text.enabled);
			return new[]
			{
				shown ? "shown" : null,
				text != null && text.text != string.Empty ? "\"" + text.text + "\"" : null,
				slider != null ? slider.value.ToString("0.###", CultureInfo.InvariantCulture) : null,
				image != null ? Colour(image.color) : sprite != null ? Colour(sprite.color) : null,
				o.transform.localScale.ToString() != Vector3.one.ToString() ? "scale " + o.transform.localScale + " at " + o.transform.position : null,
			};
		}

		/// <summary>
		/// Prints what changed under Canvas since the last command: "+" for an object shown, "-"
		/// for one hidden, then its changed text, value, colour or place.
		/// </summary>
		public static void Print()
		{
			GameObject shownCanvas = Host.SceneObjects.FirstOrDefault(o => o.name == "Canvas" && o.transform.parent == null);
			// A different root Canvas means a new scene, so the snapshot is cleared and every
			// shown object prints with "+".
			if (shownCanvas != canvas)
			{
				canvas = shownCanvas;
				screen.Clear();
				Console.WriteLine("Scene " + Application.loadedLevel);
			}
			Dictionary<GameObject, string[]> now = Tree(canvas.transform).ToDictionary(o => o, State);
			// An object is reported hidden when it was shown before and is now either gone or not
			// shown.
			foreach (KeyValuePair<GameObject, string[]> old in screen.Where(s => s.Value[0] != null && (!now.ContainsKey(s.Key) || now[s.Key][0] == null)))
			{
				Console.WriteLine("- " + Path(old.Key));
			}
			foreach (KeyValuePair<GameObject, string[]> o in now.Where(n => n.Value[0] != null))
			{
				bool known = screen.TryGetValue(o.Key, out string[] before) && before[0] != null;
				// For an object shown for the first time, all non-null slots are listed; for an
				// object already shown, only the slots that differ are listed.
				List<string> changes = Enumerable.Range(1, 4).Where(i => o.Value[i] != null && (!known || o.Value[i] != before[i]))
					.Select(i => o.Value[i]).ToList();
				if (!known || changes.Count > 0)
				{
					Console.WriteLine((known ? "  " : "+ ") + Path(o.Key) + (changes.Count > 0 ? " " + string.Join(" ", changes) : string.Empty));
				}
			}
			screen = now;
			GameObject hero = Find("Hero");
			// The position is rounded to two decimals, so a smaller move prints nothing.
			string place = hero != null ? string.Format(CultureInfo.InvariantCulture, "Hero at ({0:0.##}, {1:0.##})", hero.transform.position.x, hero.transform.position.y) : null;
			if (place != null && place != heroPlace)
			{
				Console.WriteLine(place);
			}
			heroPlace = place;
		}
	}
}
