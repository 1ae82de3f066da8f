// Stand-in for the Unity engine, which is not on these machines and is not rebuilt: the vector,
// rotation, colour and number helpers that the scripts in src/ call, with their real maths.
using System;

namespace UnityEngine {

	public struct Vector2 {

		public float x, y;

		public Vector2 (float x, float y){
			this.x = x;
			this.y = y;
		}

		public float magnitude => (float)Math.Sqrt(x * x + y * y);

		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0);

		/// <summary>
		/// The unsigned angle between the two, in degrees.
		/// </summary>
		public static float Angle (Vector2 from, Vector2 to){
			float lengths = from.magnitude * to.magnitude;
			return lengths == 0 ? 0 : (float)Math.Acos(Mathf.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1)) * Mathf.Rad2Deg;
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 ClampMagnitude (Vector3 vector, float maxLength){
			return vector.magnitude > maxLength ? vector * (maxLength / vector.magnitude) : vector;
		}
	}

	public struct Quaternion {

		public float x, y, z, w;

		public static Quaternion identity => new Quaternion { w = 1 };

		/// <summary>
		/// Rotates about z, then x, then y, as the engine does.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z){
			return Multiply(Multiply(Axis(y, 0, 1, 0), Axis(x, 1, 0, 0)), Axis(z, 0, 0, 1));
		}

		static Quaternion Axis (float degrees, float ax, float ay, float az){
			float half = degrees * Mathf.Deg2Rad / 2, sin = Mathf.Sin(half);
			return new Quaternion { x = ax * sin, y = ay * sin, z = az * sin, w = Mathf.Cos(half) };
		}

		static Quaternion Multiply (Quaternion a, Quaternion b){
			return new Quaternion {
				x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z
			};
		}
	}

	public struct Color {

		public float r, g, b, a;

		public Color (float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct LayerMask {

		public int value;

		public static implicit operator int (LayerMask mask) => mask.value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}

	public static class Mathf {

		public const float Rad2Deg = (float)(180 / Math.PI);
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Sin (float f) => (float)Math.Sin(f);
		public static float Cos (float f) => (float)Math.Cos(f);
		public static float Atan2 (float y, float x) => (float)Math.Atan2(y, x);
		public static float Abs (float f) => Math.Abs(f);
		public static float Clamp (float value, float min, float max) => Math.Max(min, Math.Min(max, value));

		/// <summary>
		/// t is clamped to 0..1.
		/// </summary>
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
	}

	public static class Random {

		static System.Random source = new System.Random();

		/// <summary>
		/// max is excluded.
		/// </summary>
		public static int Range (int min, int max) => source.Next(min, max);
		/// <summary>
		/// In this stub the result never reaches max, since NextDouble stays below 1. Unity's float
		/// Range can return max itself.
		/// </summary>
		public static float Range (float min, float max) => min + (float)source.NextDouble() * (max - min);
	}
}
