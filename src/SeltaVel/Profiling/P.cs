namespace SeltaVel.Profiling
{
	/// <summary>
	/// Whether timings are taken. Off: this code takes none.
	/// </summary>
	public static class P
	{
		public static bool Active;
	}
}
