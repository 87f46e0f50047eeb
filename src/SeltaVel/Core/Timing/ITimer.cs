namespace SeltaVel.Core.Timing
{
	/// <summary>
	/// A clock that gives the time since its last step.
	/// </summary>
	public interface ITimer
	{
		float DeltaTime { get; }
	}
}
