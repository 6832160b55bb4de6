// Stand-in for the Unity engine: the UI classes, scene loading, the analytics service and the
// namespaces that the scripts import without calling anything in them.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Canvas : Behaviour {
		public float scaleFactor = 1;
	}

	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		[Serializable]
		public class ButtonClickedEvent {
			[NonSerialized] List<Action> calls = new List<Action>();

			public void AddListener(Action call) {
				calls.Add(call);
			}

			public void Invoke() {
				foreach(Action call in calls.ToArray()) {
					call();
				}
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>The scene is built at the end of the frame, after everything not kept is destroyed.</summary>
		public static void LoadScene(string sceneName) {
			Engine.RequestScene(sceneName);
		}
	}
}

namespace UnityEngine.Analytics {
	/// <summary>Stand-in for the analytics service: the event is printed with its data.</summary>
	public static class Analytics {
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			List<string> data = new List<string>();
			foreach(var pair in eventData) {
				data.Add(pair.Key + "=" + pair.Value);
			}
			Engine.Print("analytics: " + customEventName + " " + string.Join(" ", data));
		}
	}
}

namespace UnityEngine.EventSystems {
}

namespace UnityEngine.Networking {
}

namespace UnityEngine.SocialPlatforms {
}
