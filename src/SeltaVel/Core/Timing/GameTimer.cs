namespace SeltaVel.Core.Timing
{
	/// <summary>
	/// The game's clock, cached once per frame. The host advances it.
	/// </summary>
	public class GameTimer
	{
		public static GameTimer Instance { get; } = new GameTimer();

		public float RealTimeSinceStartUpCache;

		public float TimeCache;

		public double GameTime;

		public float DeltaTimeCache;

		public float FixedDeltaTimeCache = 0.02f;

		public ulong FrameCounter;

		public int FrameCounterUpdate;
	}
}
