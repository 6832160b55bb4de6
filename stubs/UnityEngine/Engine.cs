// Stand-in for the Unity engine: the host side. It keeps the list of objects, runs the frames,
// loads the scenes that the host registers and copies objects for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<(MonoBehaviour, string, float)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(GameObject, float)> destroys = new List<(GameObject, float)>();
		internal static int frameCount;
		static double clock;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string sceneToLoad;
		static Dictionary<Renderer, bool> visible = new Dictionary<Renderer, bool>();

		/// <summary>Everything the game printed since the last Clear.</summary>
		public static List<string> output = new List<string>();
		public static string sceneName;

		public static void Print(string text) {
			output.Add(text);
			Console.WriteLine(text);
		}

		public static void AddScene(string name, Action build) {
			scenes[name] = build;
		}

		internal static void RequestScene(string name) {
			sceneToLoad = name;
		}

		/// <summary>Destroys every object that is neither kept nor an asset, then builds the scene.</summary>
		public static void LoadScene(string name) {
			foreach(GameObject go in objects.ToArray()) {
				if(go.transform.parent == null && !go.kept && !go.asset) {
					DestroyNow(go);
				}
			}
			sceneName = name;
			scenes[name]();
			DestroyDue();
		}

		/// <summary>Marks a new object, and what is later put under it, as a prefab asset.</summary>
		public static GameObject MakeAsset(GameObject go) {
			go.asset = true;
			return go;
		}

		public static void Clear() {
			foreach(GameObject go in objects) {
				go.destroyed = true;
				foreach(Component c in go.components) {
					c.destroyed = true;
				}
			}
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			visible.Clear();
			output.Clear();
			sceneToLoad = null;
			clock = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Input.Clear();
			PlayerPrefs.DeleteAll();
			QualitySettings.SetQualityLevel(0, true);
			AudioListener.volume = 1;
			Application.quitRequested = false;
			Random.Reset();
		}

		public static void Run(int frames) {
			for(int i = 0; i < frames; i++) {
				Frame();
			}
		}

		static void Frame() {
			frameCount++;
			// Every frame takes exactly 1/60 s here, unlike Unity, where deltaTime follows the
			// real time a frame took.
			Time.unscaledDeltaTime = 1 / 60f;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			// Summed as a double, so that 60 frames make a whole second.
			clock += Time.deltaTime;
			Time.time = (float)clock;
			MonoBehaviour[] all = behaviours.ToArray();
			foreach(MonoBehaviour mb in all) {
				if(mb.onEnabled && !mb.started) {
					mb.started = true;
					Send(mb, "Start");
				}
			}
			// What is turned on during Update gets its first Update in the next frame.
			all = Array.FindAll(all, mb => mb.started && mb.onEnabled);
			// No FixedUpdate is ever sent in this stub, unlike Unity, which calls it at a fixed
			// timestep.
			SendAll(all, "Update");
			foreach(var invoke in invokes.FindAll(i => i.Item3 <= Time.time)) {
				invokes.Remove(invoke);
				if(!invoke.Item1.destroyed) {
					Send(invoke.Item1, invoke.Item2);
				}
			}
			foreach(Coroutine c in coroutines.ToArray()) {
				if(c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) {
					coroutines.Remove(c);
				} else if(c.frame != frameCount && Time.time >= c.waitUntil && !c.Step()) {
					coroutines.Remove(c);
				}
			}
			SendAll(all, "LateUpdate");
			UpdateVisibility();
			GUI.labels.Clear();
			// Each behaviour gets one OnGUI a frame here, unlike Unity, which calls OnGUI once for
			// every GUI event, so several times a frame.
			SendAll(all, "OnGUI");
			DestroyDue();
			if(sceneToLoad != null) {
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadScene(name);
			}
			Input.EndFrame();
		}

		static void SendAll(MonoBehaviour[] all, string message) {
			foreach(MonoBehaviour mb in all) {
				if(mb.started && mb.onEnabled) {
					Send(mb, message);
				}
			}
		}

		static void Send(MonoBehaviour mb, string message) {
			MethodInfo method = mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try {
				// A message declared as IEnumerator, such as an IEnumerator Start, is invoked but
				// never stepped, so its body does not run, unlike Unity, which runs such a Start
				// as a coroutine.
				method?.Invoke(mb, null);
			} catch(TargetInvocationException e) {
				// Unity logs a script's exception and goes on with the frame.
				Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + mb.GetType().Name + "." + message);
			}
		}

		/// <summary>Runs Awake, OnEnable and OnDisable where an object's state has changed.</summary>
		internal static void Refresh(GameObject go) {
			bool act = go.activeInHierarchy && !go.isAsset;
			foreach(Component c in go.components.ToArray()) {
				if(!(c is MonoBehaviour mb) || mb.destroyed) {
					continue;
				}
				if(act && !mb.awoken) {
					mb.awoken = true;
					Send(mb, "Awake");
				}
				bool on = act && mb.enabled && mb.awoken && go.activeInHierarchy;
				if(on != mb.onEnabled) {
					mb.onEnabled = on;
					Send(mb, on ? "OnEnable" : "OnDisable");
				}
			}
			foreach(Transform child in go.transform.children.ToArray()) {
				Refresh(child.gameObject);
			}
		}

		static void DestroyDue() {
			foreach(var d in destroys.FindAll(d => d.Item2 <= Time.time)) {
				destroys.Remove(d);
				DestroyNow(d.Item1);
			}
		}

		static void DestroyNow(GameObject go) {
			if(go.destroyed) {
				return;
			}
			// Destroying sends OnDisable through Refresh but never OnDestroy, unlike Unity, which
			// calls OnDestroy on each awoken behaviour.
			go.active = false;
			Refresh(go);
			go.transform.SetParent(null, false);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go) {
			go.destroyed = true;
			objects.Remove(go);
			foreach(Component c in go.components) {
				c.destroyed = true;
				if(c is MonoBehaviour mb) {
					behaviours.Remove(mb);
				}
			}
			foreach(Transform child in go.transform.children) {
				MarkDestroyed(child.gameObject);
			}
		}

		static void UpdateVisibility() {
			List<Camera> cameras = new List<Camera>();
			List<Renderer> renderers = new List<Renderer>();
			foreach(GameObject go in objects) {
				foreach(Component c in go.components) {
					if(c is Camera cam && cam.enabled && go.activeInHierarchy) {
						cameras.Add(cam);
					} else if(c is Renderer r) {
						renderers.Add(r);
					}
				}
			}
			foreach(Renderer r in renderers) {
				bool now = false;
				if(r.enabled && r.gameObject.activeInHierarchy && !r.gameObject.isAsset) {
					foreach(Camera cam in cameras) {
						Vector3 d = r.transform.position - cam.transform.position;
						// A renderer counts as seen when it lies within orthographicSize of any
						// active camera on the x and z axes, unlike Unity, which tests its bounds
						// against each camera's view.
						now |= d.x * d.x + d.z * d.z <= cam.orthographicSize * cam.orthographicSize;
					}
				}
				visible.TryGetValue(r, out bool was);
				if(now == was) {
					continue;
				}
				visible[r] = now;
				foreach(Component c in r.gameObject.components.ToArray()) {
					if(c is MonoBehaviour mb && mb.onEnabled) {
						Send(mb, now ? "OnBecameVisible" : "OnBecameInvisible");
					}
				}
			}
		}

		/// <summary>
		/// Copies the object with its children and components. Serialized fields are copied; references
		/// to objects inside the copied hierarchy point at the copies.
		/// </summary>
		internal static GameObject Copy(GameObject original, Vector3? position = null, Quaternion? rotation = null) {
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject holder = new GameObject("holder");
			holder.active = false;
			GameObject copy = CopyTree(original, holder.transform, map);
			foreach(var pair in map) {
				CopyFields(pair.Key, pair.Value, map);
			}
			copy.name = original.name + "(Clone)";
			if(position != null) {
				copy.transform.localPosition = position.Value;
				copy.transform.localRotation = rotation.Value;
			}
			copy.transform.SetParent(null, false);
			MarkDestroyed(holder);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map) {
			GameObject copy = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			copy.active = original.active;
			copy.layer = original.layer;
			copy.transform.SetParent(parent, false);
			map[original] = copy;
			map[original.transform] = copy.transform;
			for(int i = 1; i < original.components.Count; i++) {
				map[original.components[i]] = copy.Attach((Component)Activator.CreateInstance(original.components[i].GetType(), true));
			}
			foreach(Transform child in original.transform.children) {
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			for(Type t = from.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
					if(!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || engine || f.IsDefined(typeof(SerializeField)))) {
						f.SetValue(to, Clone(f.GetValue(from), map));
					}
				}
			}
		}

		static object Clone(object value, Dictionary<object, object> map) {
			if(value == null) {
				return null;
			}
			if(value is Object) {
				return map.TryGetValue(value, out object copy) ? copy : value;
			}
			if(value is Array array) {
				Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for(int i = 0; i < array.Length; i++) {
					result.SetValue(Clone(array.GetValue(i), map), i);
				}
				return result;
			}
			Type type = value.GetType();
			if(value is IList list && type.IsGenericType) {
				IList result = (IList)Activator.CreateInstance(type);
				foreach(object item in list) {
					result.Add(Clone(item, map));
				}
				return result;
			}
			if(type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !(value is string)) {
				object result = Activator.CreateInstance(type, true);
				CopyFields(value, result, map);
				return result;
			}
			return value;
		}
	}
}
