// Stand-in for the Unity engine: time, input, saved settings, screen, application, logging and GUI
// labels. The host feeds input and reads what was printed through these classes and Engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	/// <summary>
	/// Fixed at a 1080 by 1920 portrait size in this stub, unlike Unity, which reports the real
	/// window or display size.
	/// </summary>
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode {
		Escape, UpArrow, DownArrow, Q, I, J, K, L,
		Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		static HashSet<string> held = new HashSet<string>();
		static HashSet<string> down = new HashSet<string>();
		static HashSet<string> taps = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static List<Touch> touches = new List<Touch>();
		static string[] joysticks = new string[0];

		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static string[] GetJoystickNames() { return joysticks; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>
		/// An axis name never given to SetAxis returns 0 here, while Unity throws an
		/// ArgumentException for an axis that is not set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) {
			axes.TryGetValue(axisName, out float value);
			return value;
		}

		/// <summary>Host side: a key or button goes down; without hold it comes up after the next frame.</summary>
		public static void Press(string name, bool hold) {
			held.Add(name);
			down.Add(name);
			if(!hold) {
				taps.Add(name);
			}
		}

		public static void Release(string name) {
			held.Remove(name);
		}

		public static void SetAxis(string name, float value) {
			axes[name] = value;
		}

		public static void SetTouches(params Vector2[] positions) {
			touches.Clear();
			foreach(Vector2 p in positions) {
				touches.Add(new Touch { position = p });
			}
		}

		public static void SetJoystickNames(params string[] names) {
			joysticks = names;
		}

		internal static void EndFrame() {
			down.Clear();
			held.ExceptWith(taps);
			taps.Clear();
		}

		internal static void Clear() {
			EndFrame();
			held.Clear();
			axes.Clear();
			touches.Clear();
			joysticks = new string[0];
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue) {
			return prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }

		/// <summary>Host side: one "key TAB type TAB value" line a setting.</summary>
		public static void Load(string path) {
			if(!File.Exists(path)) {
				return;
			}
			foreach(string line in File.ReadAllLines(path)) {
				string[] p = line.Split('\t');
				prefs[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
			}
		}

		public static void Save(string path) {
			List<string> lines = new List<string>();
			foreach(var pair in prefs) {
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				lines.Add(pair.Key + "\t" + type + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(path, lines);
		}
	}

	public static class Screen {
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class Application {
		/// <summary>Host side: set when the game quits.</summary>
		public static bool quitRequested;

		/// <summary>
		/// Only prints the URL in this stub, where Unity hands it to the browser or the app that
		/// handles it.
		/// </summary>
		public static void OpenURL(string url) {
			Engine.Print("open " + url);
		}

		public static void Quit() {
			quitRequested = true;
		}
	}

	public static class QualitySettings {
		static int level;

		public static int GetQualityLevel() {
			return level;
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges) {
			level = index;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			// A null message throws a NullReferenceException here, while Unity logs "Null".
			Engine.Print(message.ToString());
		}
	}

	public enum TextAnchor {
		UpperCenter
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI {
		/// <summary>Host side: the labels of the last frame.</summary>
		public static List<string> labels = new List<string>();

		/// <summary>
		/// Records only the text and ignores position and style, where Unity draws the label.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) {
			labels.Add(text);
		}
	}
}
