namespace SeltaVel.Core.Timing
{
	/// <summary>
	/// One step of time handed to per-step callbacks.
	/// </summary>
	public interface ITimeStep
	{
		float DeltaTime { get; }
	}
}
