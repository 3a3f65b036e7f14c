// Stand-in of the Unity engine's math types (Vector3, Quaternion, Matrix4x4, Mathf, Color, Rect),
// not Unity itself. Quaternion math hands on to System.Numerics; Euler angles follow Unity's
// order (Z, then X, then Y) in degrees 0 to 360.
using System;
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 up
		{
			get { return new Vector3(0, 1, 0); }
		}

		public static Vector3 down
		{
			get { return new Vector3(0, -1, 0); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized
		{
			get { return Normalize(this); }
		}

		/// <summary>
		/// A vector too short to have a direction gives zero.
		/// </summary>
		public static Vector3 Normalize(Vector3 value)
		{
			float length = value.magnitude;
			return length > 1e-5f ? value * (1 / length) : zero;
		}

		public static Vector3 Lerp(Vector3 from, Vector3 to, float t)
		{
			return from + (to - from) * Mathf.Clamp01(t);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}

		internal Numerics.Vector3 ToNumerics()
		{
			return new Numerics.Vector3(x, y, z);
		}

		internal static Vector3 From(Numerics.Vector3 value)
		{
			return new Vector3(value.X, value.Y, value.Z);
		}
	}

	public struct Quaternion
	{
		const float Degrees = (float)(180 / Math.PI);
		internal Numerics.Quaternion value;

		Quaternion(Numerics.Quaternion value)
		{
			this.value = value;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(Numerics.Quaternion.Identity); }
		}

		/// <summary>
		/// Turns z degrees about z, then x about x, then y about y.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y / Degrees, x / Degrees, z / Degrees));
		}

		/// <summary>
		/// Looks along forward with the world's up: no roll.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			float yaw = (float)Math.Atan2(forward.x, forward.z);
			float pitch = (float)Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z));
			return Euler(pitch * Degrees, yaw * Degrees, 0);
		}

		public static Quaternion Slerp(Quaternion from, Quaternion to, float t)
		{
			return new Quaternion(Numerics.Quaternion.Slerp(from.value, to.value, Mathf.Clamp01(t)));
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			return Vector3.From(Numerics.Vector3.Transform(point.ToNumerics(), rotation.value));
		}

		/// <summary>
		/// b first, then a, as Unity's a * b.
		/// </summary>
		internal static Quaternion Combine(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.value * b.value);
		}

		/// <summary>
		/// Internal and read-only here, while Unity's Quaternion.eulerAngles is public and can be
		/// set; the programs reach it only through Transform.eulerAngles.
		/// </summary>
		internal Vector3 eulerAngles
		{
			get
			{
				Vector3 forward = this * new Vector3(0, 0, 1);
				Vector3 right = this * new Vector3(1, 0, 0);
				Vector3 up = this * new Vector3(0, 1, 0);
				double x = Math.Asin(Mathf.Clamp(-forward.y, -1, 1));
				double y, z;
				if(Math.Abs(forward.y) < 0.99999f)
				{
					y = Math.Atan2(forward.x, forward.z);
					z = Math.Atan2(right.y, up.y);
				}
				else
				{
					y = Math.Atan2(-right.z, right.x);
					z = 0;
				}
				return new Vector3(Wrap(x), Wrap(y), Wrap(z));
			}
		}

		static float Wrap(double radians)
		{
			float angle = (float)(radians * Degrees % 360);
			if(angle <= 0)
				angle += 360;
			return angle >= 360 ? 0 : angle;
		}
	}

	public struct Matrix4x4
	{
		internal Numerics.Matrix4x4 value;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Matrix4x4 matrix;
			matrix.value = Numerics.Matrix4x4.CreateScale(s.ToNumerics()) * Numerics.Matrix4x4.CreateFromQuaternion(q.value) * Numerics.Matrix4x4.CreateTranslation(pos.ToNumerics());
			return matrix;
		}

		/// <summary>
		/// Takes only x and y, with z as 0, and is internal, unlike Unity's public MultiplyPoint,
		/// which takes a Vector3.
		/// </summary>
		internal Vector3 MultiplyPoint(float x, float y)
		{
			return Vector3.From(Numerics.Vector3.Transform(new Numerics.Vector3(x, y, 0), value));
		}
	}

	public static class Mathf
	{
		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0, 1);
		}

		public static float Lerp(float from, float to, float t)
		{
			return from + (to - from) * Clamp01(t);
		}
	}

	/// <summary>
	/// Nothing is drawn in colour: a colour is only its name.
	/// </summary>
	public struct Color
	{
		internal string name;

		public static Color black
		{
			get { return new Color { name = "black" }; }
		}

		public static Color red
		{
			get { return new Color { name = "red" }; }
		}

		public static Color yellow
		{
			get { return new Color { name = "yellow" }; }
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		/// <summary>
		/// Width and height are internal here, so the programs can't read them, unlike Unity's
		/// Rect, whose width and height are public.
		/// </summary>
		internal float width;
		internal float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
