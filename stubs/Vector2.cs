// Stand-in for the game engine's UnityEngine.Vector2 (the engine can't be had here): a 2D vector value.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude => (float)Math.Sqrt(x * x + y * y);

		public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : new Vector2(0f, 0f);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

		public static Vector2 operator *(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);

		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}
}
