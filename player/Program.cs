/*
 * Drives the game headlessly from standard input. Main registers the scene builders (test mode
 * when "--test" is among the arguments), loads PlayerPrefs from the file and opens the title. It
 * then reads lines until "quit", end of input or Application.quitRequested, echoing each with "> "
 * and printing whatever non-empty text Command returns. Command turns each verb into frame
 * stepping, a direct button click, simulated input, or a text dump of the scene through Show and
 * Inspect. PlayerPrefs are written back only after the loop ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game at the title and reads one command a line from standard input (see README).
/// PlayerPrefs are kept in a file in the working folder between runs.
/// </summary>
public static class Program {
	const string prefsFile = "prefs.txt";

	public static void Main(string[] args) {
		Scenes.Register(Array.IndexOf(args, "--test") >= 0);
		PlayerPrefs.Load(prefsFile);
		Engine.LoadScene("title");
		string line;
		// quitRequested is checked before each read, so a quit raised by the game ends the loop
		// without waiting for another line.
		while(!Application.quitRequested && (line = Console.ReadLine()) != null) {
			if(line.Trim() == "quit") {
				break;
			}
			Console.WriteLine("> " + line);
			// Splitting at most once keeps the rest as one argument: "axis Horizontal -1" gives
			// ["axis", "Horizontal -1"]. An empty line gives [""], which falls through to "unknown
			// command ".
			string result = Command(line.Trim().Split(' ', 2));
			if(result != "") {
				Console.WriteLine(result);
			}
		}
		PlayerPrefs.Save(prefsFile);
	}

	/// <summary>Runs one command; what it returns is printed after what the game printed.</summary>
	public static string Command(string[] c) {
		string arg = c.Length > 1 ? c[1] : "";
		switch(c[0]) {
			case "wait":
				// Seconds become frames at 60 per second, so "wait 0.5" runs 30 frames. A missing
				// or non-numeric argument makes float.Parse throw.
				int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60);
				// Stepping one frame at a time lets a quit during a long wait stop at once.
				for(int i = 0; i < frames && !Application.quitRequested; i++) {
					Engine.Run(1);
				}
				return "scene " + Engine.sceneName;
			case "click":
				GameObject go = GameObject.Find(arg);
				// Only a Button that Clickable accepts counts; a raycast-blocked icon gives "no
				// button".
				if(go == null || !Clickable(go.GetComponent<Button>())) {
					return "no button " + arg;
				}
				// The listeners are invoked directly, with no pointer or raycast involved.
				go.GetComponent<Button>().onClick.Invoke();
				return "clicked " + arg;
			case "press":
			case "hold":
				Input.Press(arg, c[0] == "hold");
				return "";
			case "release":
				Input.Release(arg);
				return "";
			case "axis":
				// Both a name and a value are needed; without a second word axis[1] throws.
				string[] axis = arg.Split(' ');
				Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
				return "";
			case "touch":
				// With integer division on a 1920x1080 screen the points are (480, 540) and (1440,
				// 540), which fall on either side of the half-width split GameManager uses for
				// left and right. Any other argument clears all touches.
				Vector2 left = new Vector2(Screen.width / 4, Screen.height / 2);
				Vector2 right = new Vector2(Screen.width * 3 / 4, Screen.height / 2);
				Input.SetTouches(arg == "left" ? new[] { left } : arg == "right" ? new[] { right } : arg == "both" ? new[] { left, right } : new Vector2[0]);
				return "";
			case "pad":
				Input.SetJoystickNames(arg == "none" ? new string[0] : new[] { arg });
				return "";
			case "show":
				return Show();
			case "inspect":
				return Inspect(GameObject.Find(arg));
		}
		return "unknown command " + c[0];
	}

	/// <summary>An enabled button whose image, if it has one, takes clicks.</summary>
	static bool Clickable(Button button) {
		// A null button is never clickable; an Image with raycastTarget off blocks clicks even on
		// an enabled button.
		Image image = button != null ? button.GetComponent<Image>() : null;
		return button != null && button.enabled && (image == null || image.raycastTarget);
	}

	static string Show() {
		List<string> lines = new List<string> { "scene " + Engine.sceneName };
		foreach(Text text in UnityEngine.Object.FindObjectsOfType(typeof(Text))) {
			if(text.enabled) {
				// Newlines are shown as " / " so each text stays on one output line.
				lines.Add("text " + text.name + ": " + text.text.Replace("\n", " / "));
			}
		}
		List<string> buttons = new List<string>();
		foreach(Button button in UnityEngine.Object.FindObjectsOfType(typeof(Button))) {
			if(Clickable(button)) {
				buttons.Add(button.name);
			}
		}
		// The buttons line is always printed, even when it is empty.
		lines.Add("buttons " + string.Join(" ", buttons));
		foreach(string label in GUI.labels) {
			lines.Add("label " + label);
		}
		return string.Join("\n", lines);
	}

	static string Inspect(GameObject go) {
		if(go == null) {
			return "not found";
		}
		List<string> lines = new List<string> { go.name + " at " + go.transform.position + " rotation " + go.transform.rotation };
		foreach(Component component in go.GetComponents<Component>()) {
			List<string> fields = new List<string>();
			foreach(FieldInfo f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				object value = f.GetValue(component);
				if(f.DeclaringType != typeof(Component)) {
					// Collections print only their count, so a four-name array shows as "[4]".
					// Fields declared on Component itself are left out.
					fields.Add(f.Name + "=" + (value is ICollection list ? "[" + list.Count + "]" : value));
				}
			}
			lines.Add("  " + component.GetType().Name + " " + string.Join(" ", fields));
		}
		return string.Join("\n", lines);
	}
}
