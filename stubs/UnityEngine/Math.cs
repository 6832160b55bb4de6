// Stand-in for the Unity engine: vectors, rotations and the math helpers the scripts call.
// System.Numerics does the arithmetic.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2(0, 0); }
		}

		public override string ToString() {
			return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ")";
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) {
		}

		internal N.Vector3 n {
			get { return new N.Vector3(x, y, z); }
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.n + b.n); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.n - b.n); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.n * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.n * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.n / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object o) {
			return o is Vector3 v && this == v;
		}

		public override int GetHashCode() {
			return n.GetHashCode();
		}

		public float magnitude {
			get { return n.Length(); }
		}

		public float sqrMagnitude {
			get { return n.LengthSquared(); }
		}

		public Vector3 normalized {
			get { return magnitude > 1e-5f ? new Vector3(N.Vector3.Normalize(n)) : zero; }
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return N.Vector3.Distance(a.n, b.n);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return new Vector3(N.Vector3.Lerp(a.n, b.n, Mathf.Clamp01(t)));
		}

		public override string ToString() {
			// Drops trailing zeros, giving (1, 0, 0), unlike Unity, which prints a fixed number of
			// decimals.
			return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
		}
	}

	public struct Quaternion {
		internal N.Quaternion q;

		Quaternion(N.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity {
			get { return new Quaternion(N.Quaternion.Identity); }
		}

		/// <summary>Degrees; applied around z, then x, then y.</summary>
		public static Quaternion Euler(float x, float y, float z) {
			float r = MathF.PI / 180;
			return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitY, y * r)
				* N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitX, x * r)
				* N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitZ, z * r));
		}

		public static Quaternion LookRotation(Vector3 forward) {
			return LookRotation(forward, Vector3.up);
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			if(forward.sqrMagnitude < 1e-10f) {
				return identity;
			}
			N.Vector3 z = N.Vector3.Normalize(forward.n);
			N.Vector3 x = N.Vector3.Cross(upwards.n, z);
			x = x.LengthSquared() < 1e-10f ? N.Vector3.UnitX : N.Vector3.Normalize(x);
			N.Vector3 y = N.Vector3.Cross(z, x);
			N.Matrix4x4 m = new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
			return new Quaternion(N.Quaternion.Normalize(N.Quaternion.CreateFromRotationMatrix(m)));
		}

		public static Quaternion Inverse(Quaternion a) {
			return new Quaternion(N.Quaternion.Inverse(a.q));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			return new Quaternion(N.Quaternion.Lerp(a.q, b.q, Mathf.Clamp01(t)));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.q * b.q);
		}

		public static Vector3 operator *(Quaternion a, Vector3 v) {
			return new Vector3(N.Vector3.Transform(v.n, a.q));
		}

		/// <summary>Degrees around x, y and z, as Unity shows them.</summary>
		public Vector3 eulerAngles {
			get {
				N.Vector3 f = N.Vector3.Transform(N.Vector3.UnitZ, q);
				N.Vector3 u = N.Vector3.Transform(N.Vector3.UnitY, q);
				N.Vector3 rt = N.Vector3.Transform(N.Vector3.UnitX, q);
				float d = 180 / MathF.PI;
				float x = MathF.Asin(Math.Clamp(-f.Y, -1, 1)) * d;
				float y = MathF.Atan2(f.X, f.Z) * d;
				float z = MathF.Atan2(rt.Y, u.Y) * d;
				return new Vector3((x + 360) % 360, (y + 360) % 360, (z + 360) % 360);
			}
		}

		public override string ToString() {
			// Prints Euler angles in degrees, unlike Unity, which prints the four components x, y,
			// z and w.
			return eulerAngles.ToString();
		}
	}

	public static class Mathf {
		public static float Clamp01(float t) {
			return Math.Clamp(t, 0, 1);
		}

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Clamp01(t);
		}

		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Round(float f) {
			return MathF.Round(f);
		}

		public static float Sin(float f) {
			return MathF.Sin(f);
		}

		public static int Clamp(int value, int min, int max) {
			return Math.Clamp(value, min, max);
		}

		/// <summary>The critically damped spring of Game Programming Gems 4, over Time.deltaTime.</summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) {
			smoothTime = Math.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * Time.deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float temp = (currentVelocity + omega * change) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if(target - current > 0 == output > target) {
				output = target;
				currentVelocity = 0;
			}
			return output;
		}
	}

	public static class Random {
		/// <summary>
		/// Seeded with 0 and reseeded by Reset from Engine.Clear, so every run draws the same
		/// numbers, unlike Unity, which picks a seed at startup.
		/// </summary>
		static System.Random rng = new System.Random(0);

		internal static void Reset() {
			rng = new System.Random(0);
		}

		public static int Range(int min, int max) {
			return max > min ? rng.Next(min, max) : min;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }

		public override string ToString() {
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a.ToString("0.##") + ")";
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct LayerMask {
		public int value;
	}
}
