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
