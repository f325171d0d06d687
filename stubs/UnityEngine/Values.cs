// Stand-in for the Unity engine's value types and maths: Vector2, Vector3, Quaternion (kept as
// Euler angles), Color and Mathf.

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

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

		public static Vector3 left
		{
			get { return new Vector3(-1, 0, 0); }
		}

		public float magnitude
		{
			get { return Mathf.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01(t);
		}
	}

	/// <summary>A rotation held as its Euler angles in degrees; nothing here composes rotations.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles { get; set; }

		/// <summary>
		/// A default Quaternion here has zero Euler angles and so equals identity, unlike Unity,
		/// where a default Quaternion has all four components zero and is not the identity
		/// rotation.
		/// </summary>
		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { eulerAngles = euler };
		}

		/// <summary>The rotation that turns the forward axis (z) towards the direction.</summary>
		internal static Quaternion LookRotation(Vector3 forward)
		{
			float yaw = Mathf.Atan2(forward.x, forward.z) / Mathf.Deg2Rad;
			float pitch = -Mathf.Atan2(forward.y, Mathf.Sqrt(forward.x * forward.x + forward.z * forward.z)) / Mathf.Deg2Rad;
			return Euler(new Vector3(pitch, yaw, 0));
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;
		public const float Deg2Rad = PI / 180f;

		public static bool Approximately(float a, float b)
		{
			return Abs(b - a) < System.Math.Max(1E-06f * System.Math.Max(Abs(a), Abs(b)), 1.1E-44f * 8);
		}

		public static float Abs(float f)
		{
			return System.Math.Abs(f);
		}

		public static float Atan2(float y, float x)
		{
			return (float)System.Math.Atan2(y, x);
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		public static float Pow(float f, float p)
		{
			return (float)System.Math.Pow(f, p);
		}

		public static float Sqrt(float f)
		{
			return (float)System.Math.Sqrt(f);
		}

		public static float Tan(float f)
		{
			return (float)System.Math.Tan(f);
		}
	}
}
