namespace SeltaVel.Core.Threading.Pools
{
	/// <summary>
	/// Index of a phase of the pool.
	/// </summary>
	public enum ThreadPhase
	{
		Peformance = 2
	}
}
