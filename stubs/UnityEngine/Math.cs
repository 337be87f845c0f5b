// A plain stand-in for the Unity engine: vectors, rotations, colours, rects and its maths.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		/// <summary>
		/// Any index other than 0 or 1 reads z here, where Unity throws for an index outside 0 to
		/// 2.
		/// </summary>
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		/// <summary>
		/// A zero vector divides by zero here and gives NaN components; Unity gives the zero
		/// vector.
		/// </summary>
		public Vector3 normalized { get { return this / Distance(this, zero); } }

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float) Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator / (Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }

		public override string ToString () { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Unity's order: turn about z, then x, then y.
		public static Quaternion Euler (Vector3 euler) {
			Vector3 h = euler * (Mathf.PI / 360);
			return new Quaternion(0, Mathf.Sin(h.y), 0, Mathf.Cos(h.y)) * new Quaternion(Mathf.Sin(h.x), 0, 0, Mathf.Cos(h.x)) * new Quaternion(0, 0, Mathf.Sin(h.z), Mathf.Cos(h.z));
		}

		public Vector3 eulerAngles {
			get {
				float ySin = 2 * (x * z + w * y), yCos = 1 - 2 * (x * x + y * y);
				Vector3 radians = new Vector3(Mathf.Atan2(2 * (w * x - y * z), (float) Math.Sqrt(ySin * ySin + yCos * yCos)), Mathf.Atan2(ySin, yCos), Mathf.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)));
				return new Vector3((radians.x * Mathf.Rad2Deg + 360) % 360, (radians.y * Mathf.Rad2Deg + 360) % 360, (radians.z * Mathf.Rad2Deg + 360) % 360);
			}
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion turned = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(turned.x, turned.y, turned.z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }

		public override string ToString () { return $"({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})"; }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }

		public override string ToString () { return $"[{x:0.#} {y:0.#} {width:0.#}x{height:0.#}]"; }
	}

	// Only the turn that GUIUtility.RotateAroundPivot puts in GUI.matrix.
	public struct Matrix4x4 {
		internal float angle;
	}

	public static class Mathf {
		public const float PI = (float) Math.PI, Rad2Deg = 180 / PI;

		public static float Atan2 (float y, float x) { return (float) Math.Atan2(y, x); }
		public static float Sin (float f) { return (float) Math.Sin(f); }
		public static float Cos (float f) { return (float) Math.Cos(f); }
		public static float Clamp (float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
		public static float Round (float f) { return (float) Math.Round(f); }
	}

	public static class Random {
		private static System.Random random = new System.Random();

		public static int Range (int min, int max) { return min + (int) (random.NextDouble() * (max - min)); }
		/// <summary>
		/// The result never reaches max here, while Unity's float Range can return max.
		/// </summary>
		public static float Range (float min, float max) { return min + (float) random.NextDouble() * (max - min); }
	}
}
