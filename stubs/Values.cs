// Stand-in for the game engine's value types Vector3, Quaternion, Color and Mathf (the engine can't
// be had here), with the engine's semantics for the members that are called.
using System;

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

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		/// <summary>
		/// Turns z degrees about z, then x about x, then y about y.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) => Turn(y, 0, 1, 0) * Turn(x, 1, 0, 0) * Turn(z, 0, 0, 1);

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		static Quaternion Turn(float degrees, float x, float y, float z)
		{
			float half = degrees * Mathf.Deg2Rad / 2f;
			float sin = (float)Math.Sin(half);
			return new Quaternion(x * sin, y * sin, z * sin, (float)Math.Cos(half));
		}

		/// <summary>
		/// The angles that Euler turns back into this rotation, each from 0 to 360.
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				float sinX = Math.Clamp(2f * (w * x - y * z), -1f, 1f);
				return new Vector3(
					Degrees(Math.Asin(sinX)),
					Degrees(Math.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y))),
					Degrees(Math.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z))));
			}
		}

		static float Degrees(double radians) => (float)((radians * Mathf.Rad2Deg % 360.0 + 360.0) % 360.0);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1f, 1f, 1f, 1f);

		public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1f);

		public static Color operator *(Color a, Color b) => new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);

		public static float Abs(float f) => Math.Abs(f);

		public static float Sin(float f) => (float)Math.Sin(f);

		public static float Cos(float f) => (float)Math.Cos(f);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

		public static float InverseLerp(float a, float b, float value) => a == b ? 0f : Math.Clamp((value - a) / (b - a), 0f, 1f);

		/// <summary>
		/// The shortest turn from current to target, from -180 to 180 degrees.
		/// </summary>
		public static float DeltaAngle(float current, float target)
		{
			float delta = ((target - current) % 360f + 360f) % 360f;
			return delta > 180f ? delta - 360f : delta;
		}

		/// <summary>
		/// Moves toward target over one frame as a critically damped spring that takes about
		/// smoothTime to get there.
		/// </summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float omega = 2f / smoothTime;
			float offset = current - target;
			float drift = (currentVelocity + omega * offset) * Time.frameTime;
			float decay = (float)Math.Exp(-omega * Time.frameTime);
			currentVelocity = (currentVelocity - omega * drift) * decay;
			return target + (offset + drift) * decay;
		}
	}
}
