// Stand-in for Unity's math types (UnityEngine): the members the game calls, really computed with
// System.Numerics in Unity's left-handed, Y-up, Z-forward frame and its Z-X-Y Euler order.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2 (0f, 0f);

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0f, 0f, 0f);
		public static Vector3 forward => new Vector3 (0f, 0f, 1f);

		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);

		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3 (v.x, v.y, v.z);
		public static implicit operator Vector3 (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);

		/// <summary>
		/// Prints at most two decimals and drops trailing zeros, as in (0, 10, -10); Unity prints a
		/// fixed count of decimals.
		/// </summary>
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	public struct Quaternion
	{
		internal const float Deg = 180f / MathF.PI;
		internal N.Quaternion q;

		internal static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

		/// <summary>Rotates by z around Z, then x around X, then y around Y, in degrees.</summary>
		public static Quaternion Euler (Vector3 euler) => new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll (euler.y / Deg, euler.x / Deg, euler.z / Deg) };

		internal static Quaternion Inverse (Quaternion r) => new Quaternion { q = N.Quaternion.Inverse (r.q) };

		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, r = this * new Vector3 (1f, 0f, 0f), u = this * new Vector3 (0f, 1f, 0f);
				float flat = MathF.Sqrt (f.x * f.x + f.z * f.z), x = MathF.Atan2 (-f.y, flat);
				// Looking straight up or down leaves yaw and roll as one angle: it is all yaw.
				bool level = flat > 1e-4f;
				float y = level ? MathF.Atan2 (f.x, f.z) : MathF.Atan2 (-r.z, r.x);
				float z = level ? MathF.Atan2 (r.y, u.y) : 0f;
				return new Vector3 (Degrees (x), Degrees (y), Degrees (z));
			}
		}

		/// <summary>
		/// Rounds to three decimals, which Unity does not, before wrapping into 0 up to 360: -90
		/// becomes 270.
		/// </summary>
		static float Degrees (float radians)
		{
			return (MathF.Round (radians * Deg, 3) % 360f + 360f) % 360f;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
		public static Vector3 operator * (Quaternion a, Vector3 v) => N.Vector3.Transform (v, a.q);
	}

	public static class Mathf
	{
		public static int Clamp (int value, int min, int max) => Math.Clamp (value, min, max);
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same numbers, unlike Unity, which seeds
		/// differently at each start.
		/// </summary>
		internal static System.Random source = new System.Random (0);

		/// <summary>A whole number from min up to, but not including, max.</summary>
		public static int Range (int min, int max) => source.Next (min, max);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
