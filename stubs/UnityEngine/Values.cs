// Stand-in for the Unity engine's value types and maths (a plain stand-in, not the engine): just
// the members the game's scripts call.
namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		/// <summary>Length 1 in the same direction; a vector too short to have one gives zero.</summary>
		public static Vector3 Normalize (Vector3 value) {
			float length = Distance(value, zero);
			return length > 1E-05f ? value * (1 / length) : zero;
		}

		public override string ToString () {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	/// <summary>Holds the rotation as Euler angles, which is all the stand-in's Transform needs.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public static Color operator * (Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
	}

	public static class Mathf {
		/// <summary>Halves round to the even number, as the engine's does: 2.5 gives 2.</summary>
		public static int RoundToInt (float f) { return (int)System.Math.Round(f); }
		public static int CeilToInt (float f) { return (int)System.Math.Ceiling(f); }
		public static float Atan2 (float y, float x) { return (float)System.Math.Atan2(y, x); }
		public static float Sin (float f) { return (float)System.Math.Sin(f); }
		public static float Cos (float f) { return (float)System.Math.Cos(f); }
		public static float Abs (float f) { return System.Math.Abs(f); }
	}
}
