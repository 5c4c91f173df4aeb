// Stand-in for the game engine's UnityEngine.Vector2 (the engine can't be had here): a 2D vector value.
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
	}
}
