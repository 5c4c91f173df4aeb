namespace CS.Essentials.Math
{
	/// <summary>
	/// Random numbers from one seeded generator, so that runs repeat.
	/// </summary>
	public static class RandomHelper
	{
		private static readonly System.Random random = new System.Random(0);

		public static int Range(int min, int maxExclusive)
		{
			return random.Next(min, maxExclusive);
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)random.NextDouble();
		}
	}
}
