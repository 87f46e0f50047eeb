// Stand-in for the Unity engine: Random, one seedable System.Random behind the engine's calls.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random _random = new System.Random();

		public static void InitState(int seed)
		{
			_random = new System.Random(seed);
		}

		/// <summary>A value in 0..1.</summary>
		public static float value => (float)_random.NextDouble();

		/// <summary>A float in min..max.</summary>
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

		/// <summary>An int in min..max-1; min when the range is empty.</summary>
		public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? _random.Next(minInclusive, maxExclusive) : minInclusive;
	}
}
