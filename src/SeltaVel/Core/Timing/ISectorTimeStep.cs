namespace SeltaVel.Core.Timing
{
	/// <summary>
	/// A step of time for the callbacks run per sector of the world.
	/// </summary>
	public interface ISectorTimeStep
	{
		float DeltaTime { get; }
	}
}
