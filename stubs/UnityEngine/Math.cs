// Stand-in for Unity's value types and maths (Vector3, Quaternion, Color, Mathf, Random), with Unity's
// conventions: left-handed, Y up, Z forward, Euler angles applied Z, then X, then Y. System.Numerics does the work.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);

		/// <summary>
		/// Any index other than 0 or 1 reads z here, and the indexer cannot be written to. Unity's
		/// Vector3 indexer can also be written and throws for an index outside 0 to 2.
		/// </summary>
		public float this [int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object o) => o is Vector3 v && v == this;
		public override int GetHashCode () => (x, y, z).GetHashCode ();
		public override string ToString () => $"({x:0.#}, {y:0.#}, {z:0.#})";

		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d / d.magnitude * maxDistanceDelta;
		}

		internal N.Vector3 Num => new N.Vector3 (x, y, z);
		internal static Vector3 From (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Quaternion Euler (float x, float y, float z) =>
			From (N.Quaternion.CreateFromYawPitchRoll (Rad (y), Rad (x), Rad (z)));
		public static Quaternion Euler (Vector3 euler) => Euler (euler.x, euler.y, euler.z);

		public static Quaternion LookRotation (Vector3 forward)
		{
			var f = N.Vector3.Normalize (forward.Num);
			if (forward.magnitude < 1e-5f)
				return identity;
			var r = N.Vector3.Cross (N.Vector3.UnitY, f);
			r = r.Length () < 1e-5f ? N.Vector3.UnitX : N.Vector3.Normalize (r);
			var u = N.Vector3.Cross (f, r);
			return From (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (
				r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) =>
			From (N.Quaternion.Slerp (N.Quaternion.Normalize (a.Num), N.Quaternion.Normalize (b.Num), Math.Clamp (t, 0, 1)));

		public static Quaternion Inverse (Quaternion q) => From (N.Quaternion.Inverse (q.Num));
		public static Quaternion operator * (Quaternion a, Quaternion b) => From (a.Num * b.Num);
		public static Vector3 operator * (Quaternion q, Vector3 v) => Vector3.From (N.Vector3.Transform (v.Num, q.Num));

		/// <summary>The heading in degrees about Y of the rotated forward axis.</summary>
		internal float yaw => (float)(Math.Atan2 ((this * Vector3.forward).x, (this * Vector3.forward).z) * 180 / Math.PI);

		static float Rad (float degrees) => degrees * (float)Math.PI / 180;
		N.Quaternion Num => new N.Quaternion (x, y, z, w);
		static Quaternion From (N.Quaternion q) => new Quaternion (q.X, q.Y, q.Z, q.W);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color (1, 0, 0, 1);
		public static Color white => new Color (1, 1, 1, 1);
		public override string ToString () => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}

	public static class Mathf
	{
		public static int RoundToInt (float f) => (int)Math.Round (f);
		public static float Sqrt (float f) => (float)Math.Sqrt (f);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		/// <summary>
		/// System.Random.Next throws when min is above max, which Unity's Random.Range does not. As
		/// in Unity, max is never returned.
		/// </summary>
		public static int Range (int min, int max) => random.Next (min, max);
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned here. Unity's float
		/// Random.Range can return max.
		/// </summary>
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}
}
