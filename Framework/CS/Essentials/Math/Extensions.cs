using UnityEngine;

namespace CS.Essentials.Math
{
	public static class Extensions
	{
		public static Vector2 XY(this Vector3 vector)
		{
			return new Vector2(vector.x, vector.y);
		}

		/// <summary>
		/// The rotation that turns this rotation into to.
		/// </summary>
		public static Quaternion FromToRotation(this Quaternion from, Quaternion to)
		{
			return to * Quaternion.Inverse(from);
		}
	}
}
