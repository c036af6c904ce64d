// Engine stand-in (not the real engine): vectors, rotations, colours and random numbers.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }

		public override string ToString () { return "(" + x.ToString ("F1") + ", " + y.ToString ("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).x * (a - b).x + (a - b).y * (a - b).y + (a - b).z * (a - b).z < 1e-10f; }

		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public static Vector3 LerpUnclamped (Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

		public override bool Equals (object other) { return other is Vector3 v && v == this; }

		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode (); }

		public override string ToString () { return "(" + x.ToString ("F1") + ", " + y.ToString ("F1") + ", " + z.ToString ("F1") + ")"; }
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Vector4 one { get { return new Vector4 (1, 1, 1, 1); } }

		public static implicit operator Color (Vector4 v) { return new Color (v.x, v.y, v.z, v.w); }
	}

	/// <summary>Kept as the Euler angles it was made from; enough for the scripts' reads and writes.</summary>
	public struct Quaternion
	{
		readonly Vector3 euler;

		Quaternion (Vector3 euler) { this.euler = euler; }

		public static Quaternion identity { get { return new Quaternion (Vector3.zero); } }

		public static Quaternion Euler (Vector3 euler) { return new Quaternion (euler); }

		/// <summary>
		/// Euler(120, 0, 0) reads back (120, 0, 0) here, each angle only wrapped into 0–360; the
		/// engine converts through a real rotation and would read (60, 180, 180).
		/// </summary>
		public Vector3 eulerAngles { get { return new Vector3 (Wrap (euler.x), Wrap (euler.y), Wrap (euler.z)); } }

		static float Wrap (float angle) { return ((angle % 360f) + 360f) % 360f; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b) : this (r, g, b, 1f) { }

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color black { get { return new Color (0, 0, 0, 1); } }

		public static Color white { get { return new Color (1, 1, 1, 1); } }

		public override string ToString () { return "RGBA(" + r.ToString ("F3") + ", " + g.ToString ("F3") + ", " + b.ToString ("F3") + ", " + a.ToString ("F3") + ")"; }
	}

	/// <summary>
	/// Draws from EngineHost's System.Random, which Reset reseeds, so numbers repeat per seed but
	/// never match the engine's own sequence.
	/// </summary>
	public static class Random
	{
		/// <summary>The maximum is excluded.</summary>
		public static int Range (int min, int max) { return max <= min ? min : EngineHost.random.Next (min, max); }

		/// <summary>The maximum is included.</summary>
		public static float Range (float min, float max) { return min + (float)EngineHost.random.NextDouble () * (max - min); }
	}
}
