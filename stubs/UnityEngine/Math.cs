// Stand-in for the Unity engine: vectors, rotations, colours and rectangles.
// Vector and rotation math is handed on to System.Numerics.
using System;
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

		public static float Distance (Vector2 a, Vector2 b)
		{
			return N.Vector2.Distance (new N.Vector2 (a.x, a.y), new N.Vector2 (b.x, b.y));
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }

		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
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

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }

		public float magnitude { get { return Numerics.Length (); } }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 delta = target - current;
			if (delta.magnitude <= maxDistanceDelta)
				return target;
			return current + delta / delta.magnitude * maxDistanceDelta;
		}

		internal N.Vector3 Numerics { get { return new N.Vector3 (x, y, z); } }
		internal static Vector3 From (N.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return From (a.Numerics + b.Numerics); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return From (a.Numerics - b.Numerics); }
		public static Vector3 operator * (Vector3 v, float d) { return From (v.Numerics * d); }
		public static Vector3 operator / (Vector3 v, float d) { return From (v.Numerics / d); }
		/// <summary>
		/// Compares exactly. Unity's Vector3 == counts vectors less than about 1e-5 apart as equal,
		/// though its Equals is exact, as here.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b) { return a.Numerics == b.Numerics; }
		public static bool operator != (Vector3 a, Vector3 b) { return a.Numerics != b.Numerics; }
		public override bool Equals (object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode () { return Numerics.GetHashCode (); }
		public override string ToString () { return string.Format ("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return From (N.Quaternion.Identity); } }

		/// <summary>Rotates z degrees about z, then x about x, then y about y.</summary>
		public static Quaternion Euler (Vector3 euler)
		{
			return From (N.Quaternion.CreateFromYawPitchRoll (Radians (euler.y), Radians (euler.x), Radians (euler.z)));
		}

		/// <summary>The angles that Euler turns back into this rotation, each in [0, 360).</summary>
		public Vector3 eulerAngles {
			get {
				Vector3 forward = this * new Vector3 (0, 0, 1);
				Vector3 right = this * Vector3.right;
				Vector3 up = this * Vector3.up;
				return new Vector3 (Degrees (Math.Asin (Math.Clamp (-forward.y, -1, 1))), Degrees (Math.Atan2 (forward.x, forward.z)), Degrees (Math.Atan2 (right.y, up.y)));
			}
		}

		internal static Quaternion Turn (Vector3 axis, float radians)
		{
			return From (N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (axis.Numerics), radians));
		}

		internal Quaternion Inverse () { return From (N.Quaternion.Inverse (Numerics)); }

		internal static float Radians (float degrees) { return degrees * (float)Math.PI / 180; }

		static float Degrees (double radians)
		{
			float degrees = (float)(radians * 180 / Math.PI);
			return degrees < 0 ? degrees + 360 : degrees;
		}

		N.Quaternion Numerics { get { return new N.Quaternion (x, y, z, w); } }

		static Quaternion From (N.Quaternion q)
		{
			return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) { return From (a.Numerics * b.Numerics); }
		public static Vector3 operator * (Quaternion q, Vector3 v) { return Vector3.From (N.Vector3.Transform (v.Numerics, q.Numerics)); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color (0, 0, 0, 1); } }
		public static Color clear { get { return new Color (0, 0, 0, 0); } }

		public static Color Lerp (Color from, Color to, float t)
		{
			t = Math.Clamp (t, 0, 1);
			return new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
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

	public struct Bounds
	{
		public Vector3 center;
	}
}
