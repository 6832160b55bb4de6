// Stand-in for the Unity engine: the object model (objects, game objects, components, behaviours).
// No rendering or physics; Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		[NonSerialized] internal bool destroyed;

		static bool IsNull(Object o) {
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if(IsNull(a) || IsNull(b)) {
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public override bool Equals(object o) {
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			return name;
		}

		/// <summary>
		/// Works only on a GameObject, and passing a component makes the cast throw, unlike Unity,
		/// which copies the component's object and returns the copied component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			return (T)(Object)Engine.Copy((GameObject)(Object)original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject go = Engine.Copy((GameObject)(Object)original, position, rotation);
			return (T)(Object)go;
		}

		public static void Destroy(Object obj) {
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t) {
			// Only a GameObject is queued, and a component passed here stays, unlike Unity, which
			// removes it from its object.
			if(obj is GameObject go) {
				Engine.destroys.Add((go, Time.time + t));
			}
		}

		/// <summary>
		/// Casts to GameObject, so a component throws here, unlike Unity, which keeps the
		/// component's object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach(GameObject go in Engine.objects) {
				if(!go.activeInHierarchy || go.isAsset) {
					continue;
				}
				if(type == typeof(GameObject)) {
					found.Add(go);
				}
				foreach(Component c in go.components) {
					if(type.IsInstanceOfType(c)) {
						found.Add(c);
					}
				}
			}
			Array result = Array.CreateInstance(type, found.Count);
			for(int i = 0; i < found.Count; i++) {
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}

		public static T FindObjectOfType<T>() where T : Object {
			Object[] found = FindObjectsOfType(typeof(T));
			return found.Length > 0 ? (T)found[0] : null;
		}
	}

	public class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool active = true, kept, asset;
		public int layer;

		public GameObject(string name, params Type[] types) {
			this.name = name;
			Attach(Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
			Engine.objects.Add(this);
			foreach(Type type in types) {
				if(type != typeof(RectTransform)) {
					AddComponent(type);
				}
			}
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool isAsset {
			get { return transform.root.gameObject.asset; }
		}

		public void SetActive(bool value) {
			if(active != value) {
				active = value;
				Engine.Refresh(this);
			}
		}

		internal Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			if(c is MonoBehaviour mb) {
				Engine.behaviours.Add(mb);
			}
			return c;
		}

		public Component AddComponent(Type type) {
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			Engine.Refresh(this);
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component c in components) {
				if(c is T t) {
					return t;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component {
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			foreach(Component c in components) {
				if(c is T t) {
					found.Add(t);
				}
			}
			// Walks inactive children too, unlike Unity, whose parameterless
			// GetComponentsInChildren skips components on inactive objects.
			foreach(Transform child in transform.children) {
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		public static GameObject Find(string name) {
			foreach(GameObject go in Engine.objects) {
				if(go.name == name && go.activeInHierarchy && !go.isAsset) {
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object {
		[NonSerialized] public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				isEnabled = value;
				Engine.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started, onEnabled;

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add((this, methodName, Time.time + time));
		}

		public void CancelInvoke() {
			Engine.invokes.RemoveAll(i => i.Item1 == (object)this);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine, frame = Engine.frameCount };
			if(c.Step()) {
				Engine.coroutines.Add(c);
			}
			return c;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float waitUntil;
		internal int frame;

		internal bool Step() {
			if(!routine.MoveNext()) {
				return false;
			}
			// Only WaitForSeconds delays. Any other yielded value, a nested coroutine included,
			// resumes the next frame, unlike Unity, which waits for a yielded coroutine to finish.
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			waitUntil = wait != null ? Time.time + wait.seconds : 0;
			return true;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	public enum Space {
		World,
		Self
	}

	public class Transform : Component {
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if(parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if(newParent != null) {
				newParent.children.Add(this);
			}
			if(worldPositionStays) {
				position = pos;
				rotation = rot;
			}
			Engine.Refresh(gameObject);
		}

		public Vector3 position {
			// Ignores localScale on parents, unlike Unity, which scales a child's offset by them.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) {
			if(relativeTo == Space.Self) {
				localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
			} else {
				rotation = Quaternion.Euler(eulers.x, eulers.y, eulers.z) * rotation;
			}
		}

		public void Translate(Vector3 translation, Space relativeTo) {
			position = position + (relativeTo == Space.World ? translation : rotation * translation);
		}

		public void LookAt(Transform target) {
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}
}
