// Stand-in for the Unity engine's value types (Vector2, Vector3, Quaternion, Color, Rect, Mathf):
// only what the game's scripts call. The engine is not on this machine.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public override string ToString() => $"({x:F1}, {y:F1})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		/// <summary>Approximate, as the engine's: equal when less than 1e-5 apart.</summary>
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			var d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
		}
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		/// <summary>Rotation about z, then x, then y, in degrees, as the engine orders them.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion Axis(float deg, int axis)
			{
				var h = deg * Mathf.Deg2Rad / 2;
				var s = (float)Math.Sin(h);
				return new Quaternion(axis == 0 ? s : 0, axis == 1 ? s : 0, axis == 2 ? s : 0, (float)Math.Cos(h));
			}
			return Axis(y, 1) * Axis(x, 0) * Axis(z, 2);
		}

		/// <summary>The Euler angles in degrees, each in 0..360.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				var sinX = Math.Clamp(2 * (w * x - y * z), -1f, 1f);
				var ax = Math.Asin(sinX);
				var ay = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				var az = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				float Deg(double r) { var d = (float)(r * Mathf.Rad2Deg) % 360f; return d < 0 ? d + 360f : d; }
				return new Vector3(Deg(ax), Deg(ay), Deg(az));
			}
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black => new Color(0, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center => new Vector2(x + width / 2, y + height / 2);
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		/// <summary>
		/// Unity's Rect prints each part with its label and two decimals; here a rect prints as
		/// bare numbers, such as (190, 241, 100, 50), the form the screen lines carry.
		/// </summary>
		public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Abs(float f) => Math.Abs(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}
}
