// Stand-in for the Unity engine: cameras, renderers, colliders, particles and sound. Nothing is
// drawn, simulated or heard; sounds are printed by name.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>A named blank placeholder for art.</summary>
	public class Material : Object {
		public Material(string name) {
			this.name = name;
		}
	}

	/// <summary>A named blank placeholder for art.</summary>
	public class Sprite : Object {
		public Sprite(string name) {
			this.name = name;
		}
	}

	/// <summary>A named silent placeholder for a sound.</summary>
	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				// Takes the first enabled camera on an active object with no tag check, unlike
				// Unity, which returns the first enabled camera tagged MainCamera.
				foreach(Camera cam in Object.FindObjectsOfType(typeof(Camera))) {
					if(cam.enabled) {
						return cam;
					}
				}
				return null;
			}
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class LineRenderer : Renderer {
		public int positionCount;
		public Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) {
			positions[index] = position;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public static class Physics {
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) {
			List<Collider> found = new List<Collider>();
			foreach(Collider c in Object.FindObjectsOfType(typeof(Collider))) {
				// Measures the sphere only against the collider's transform position, unlike
				// Unity, which tests the collider's whole shape.
				if(c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && Vector3.Distance(c.transform.position, position) <= radius) {
					found.Add(c);
				}
			}
			return found.ToArray();
		}
	}

	public class ParticleSystem : Component {
		public bool emissionEnabled = true;
		public float emissionRate;

		public EmissionModule emission {
			get { return new EmissionModule { system = this }; }
		}

		/// <summary>Writes through to its system, as in Unity.</summary>
		public struct EmissionModule {
			internal ParticleSystem system;

			public bool enabled {
				get { return system.emissionEnabled; }
				set { system.emissionEnabled = value; }
			}

			public MinMaxCurve rateOverTime {
				get { return new MinMaxCurve { constantMax = system.emissionRate }; }
				set { system.emissionRate = value.constantMax; }
			}
		}

		public struct MinMaxCurve {
			public float constantMax;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;

		public void Play() {
			PlayOneShot(clip);
		}

		public void Stop() {
		}

		public void PlayOneShot(AudioClip sound) {
			if(sound != null && AudioListener.volume > 0) {
				Engine.Print("sound: " + sound.name);
			}
		}
	}
}
