namespace SeltaVel.Profiling
{
	/// <summary>
	/// Where profiles are registered.
	/// </summary>
	public interface IProfileCollection
	{
	}
}
