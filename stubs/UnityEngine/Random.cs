// Stand-in for the Unity engine's Random (no Unity here; seeded, so runs repeat).
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random rng = new System.Random(0);

		public static void InitState(int seed)
		{
			rng = new System.Random(seed);
		}

		// [0, 1], both ends included
		public static float value => rng.Next(0x1000001) / 16777216f;

		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

		public static int Range(int minInclusive, int maxExclusive)
		{
			if (maxExclusive == minInclusive)
			{
				return minInclusive;
			}
			if (maxExclusive > minInclusive)
			{
				return (int)rng.NextInt64(minInclusive, maxExclusive);
			}
			return (int)(minInclusive - rng.NextInt64(0, (long)minInclusive - maxExclusive));
		}
	}
}
