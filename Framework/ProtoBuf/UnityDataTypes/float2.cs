using UnityEngine;

namespace ProtoBuf.UnityDataTypes
{
	/// <summary>
	/// A serializable 2D vector; a class, so the serializers treat a missing one as null.
	/// </summary>
	public class float2
	{
		public float x;
		public float y;

		public float2()
		{
		}

		public static explicit operator Vector2(float2 value)
		{
			return new Vector2(value.x, value.y);
		}

		public static explicit operator float2(Vector2 value)
		{
			return new float2 { x = value.x, y = value.y };
		}
	}
}
