namespace SeltaVel.Profiling
{
	/// <summary>
	/// Names the stages of a long start-up; it keeps no timings while profiling is off.
	/// </summary>
	public static class BootProfiler
	{
		public static void Add(string stage)
		{
		}

		public static void Next(string stage)
		{
		}

		public static void StopLast()
		{
		}
	}
}
