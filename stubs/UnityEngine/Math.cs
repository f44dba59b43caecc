// Stand-in for the Unity engine: vectors, rotations, boxes, colours and random numbers, with only the
// members that the game calls.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator - (Vector3 a) {
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		internal static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public override string ToString () {
			return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	/// <summary>
	/// Euler angles are in degrees and apply z, then x, then y, as in Unity. A quaternion of all
	/// zeros is not a valid rotation: whatever it turns becomes NaN.
	/// </summary>
	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		internal Quaternion unit {
			get {
				float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
				return new Quaternion(x / n, y / n, z / n, w / n);
			}
		}

		internal Quaternion inverse {
			get {
				Quaternion q = unit;
				return new Quaternion(-q.x, -q.y, -q.z, q.w);
			}
		}

		public static Quaternion Euler (Vector3 euler) {
			Quaternion qx = Axis(euler.x, 1, 0, 0);
			Quaternion qy = Axis(euler.y, 0, 1, 0);
			Quaternion qz = Axis(euler.z, 0, 0, 1);
			return qy * qx * qz;
		}

		static Quaternion Axis (float degrees, float x, float y, float z) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(half));
		}

		public Vector3 eulerAngles {
			get {
				Quaternion q = unit;
				double sinX = -2 * (q.y * q.z - q.w * q.x);
				double ex = Math.Asin(Math.Max(-1, Math.Min(1, sinX)));
				double ey = Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y));
				double ez = Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
			set {
				this = Euler(value);
			}
		}

		static float Degrees (double radians) {
			double degrees = radians * 180 / Math.PI;
			return (float)(degrees < 0 ? degrees + 360 : degrees);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			// Both factors are normalized here before they are multiplied; Unity multiplies the
			// quaternions as given, without normalizing them.
			a = a.unit;
			b = b.unit;
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			// The quaternion is normalized before it turns the vector; Unity's operator uses the
			// quaternion as given.
			q = q.unit;
			Vector3 axis = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(axis, v) * 2;
			return v + t * q.w + Vector3.Cross(axis, t);
		}
	}

	public struct Bounds {
		public Vector3 center;
		public Vector3 extents;

		public Bounds (Vector3 center, Vector3 size) {
			this.center = center;
			this.extents = size / 2;
		}

		public Vector3 size { get { return extents * 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	/// <summary>
	/// This Color holds no channels, unlike Unity's, which carries r, g, b and a.
	/// </summary>
	public struct Color {
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp(t, 0, 1);
		}

		public static float Clamp (float value, float min, float max) {
			return value < min ? min : (value > max ? max : value);
		}
	}

	public static class Random {
		static System.Random _random = new System.Random();

		public static void InitState (int seed) {
			_random = new System.Random(seed);
		}

		/// <summary>
		/// Both ends can come out.
		/// </summary>
		public static float Range (float min, float max) {
			return min + (max - min) * (float)(_random.Next() / (double)(int.MaxValue - 1));
		}

		/// <summary>
		/// The max never comes out.
		/// </summary>
		public static int Range (int min, int max) {
			return _random.Next(min, max);
		}
	}
}
