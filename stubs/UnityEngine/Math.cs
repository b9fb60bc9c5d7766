// Stand-in for the Unity engine (not Unity's code): the vector, rotation, colour, random and layer
// types that the game's scripts call, written from those calls.
using System;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		/// <summary>
		/// Any index other than 0 or 1 gives z; Unity throws for indices outside 0 to 2.
		/// </summary>
		public float this [int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float) Math.Sqrt (x * x + y * y + z * z); } }
		/// <summary>
		/// Only an exact zero length gives zero; Unity also returns zero for very small lengths.
		/// </summary>
		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this / m : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator * (float f, Vector3 a) { return a * f; }
		public static Vector3 operator / (Vector3 a, float f) { return new Vector3 (a.x / f, a.y / f, a.z / f); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }

		internal N.Vector3 ToNumerics () { return new N.Vector3 (x, y, z); }
		internal static Vector3 From (N.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }
		public override string ToString () { return "(" + x.ToString ("0.0") + ", " + y.ToString ("0.0") + ", " + z.ToString ("0.0") + ")"; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		/// <summary>Degrees; Z turns first, then X, then Y.</summary>
		public static Quaternion Euler (Vector3 e) {
			const float rad = (float) Math.PI / 180f;
			return From (N.Quaternion.CreateFromYawPitchRoll (e.y * rad, e.x * rad, e.z * rad));
		}

		/// <summary>Turns the forward axis (z) toward forward, keeping up above.</summary>
		internal static Quaternion LookRotation (Vector3 forward) {
			// A zero or vertical forward normalizes a zero vector and gives NaN components here;
			// Unity returns identity for a zero vector.
			N.Vector3 f = N.Vector3.Normalize (forward.ToNumerics ());
			N.Vector3 r = N.Vector3.Normalize (N.Vector3.Cross (N.Vector3.UnitY, f));
			N.Vector3 u = N.Vector3.Cross (f, r);
			return From (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) { return From (a.ToNumerics () * b.ToNumerics ()); }
		public static Vector3 operator * (Quaternion q, Vector3 v) { return Vector3.From (N.Vector3.Transform (v.ToNumerics (), q.ToNumerics ())); }
		internal Quaternion Inverse () { return From (N.Quaternion.Inverse (ToNumerics ())); }

		internal N.Quaternion ToNumerics () { return new N.Quaternion (x, y, z, w); }
		static Quaternion From (N.Quaternion q) { return new Quaternion (q.X, q.Y, q.Z, q.W); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color blue { get { return new Color (0, 0, 1, 1); } }
		public static Color green { get { return new Color (0, 1, 0, 1); } }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color (Color32 c) { return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		/// <summary>The top value is excluded.</summary>
		public static int Range (int min, int max) { return random.Next (min, max); }
		/// <summary>
		/// NextDouble stays below 1, so max is never returned; Unity's float Range can return max.
		/// </summary>
		public static float Range (float min, float max) { return min + (float) random.NextDouble () * (max - min); }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public struct LayerMask {
		/// <summary>
		/// UI_Landing gets index 1 here, not a user layer from 8 up as in Unity.
		/// </summary>
		static readonly string[] layers = { "Default", "UI_Landing" };
		public int value;
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static int NameToLayer (string name) { return Array.IndexOf (layers, name); }
		public static int GetMask (params string[] names) {
			int mask = 0;
			foreach (string name in names) { if (NameToLayer (name) >= 0) mask |= 1 << NameToLayer (name); }
			return mask;
		}
	}
}
