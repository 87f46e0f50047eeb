namespace SeltaVel.Core.ObjectPooling.Concurrency.Simple
{
	/// <summary>
	/// What became of an object handed back for reuse.
	/// </summary>
	public enum ObjectUsage
	{
		NotPooled
	}
}
