using System;

namespace SeltaVel.Core.Help
{
	public static class Aux
	{
		/// <summary>
		/// The shared random source; assign a new Random(seed) for a repeatable sequence.
		/// </summary>
		public static Random Rnd = new Random();

		/// <summary>
		/// A uniform value from min (inclusive) to max (exclusive).
		/// </summary>
		public static float NextFloat(this Random random, float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}

		public static void CallGc()
		{
			GC.Collect();
		}
	}
}
