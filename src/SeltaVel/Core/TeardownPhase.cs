namespace SeltaVel.Core
{
	/// <summary>
	/// When a singleton is torn down: with the main thread's ones, or with those safe on any thread.
	/// </summary>
	public enum TeardownPhase
	{
		MainThread,
		ThreadSafe
	}
}
