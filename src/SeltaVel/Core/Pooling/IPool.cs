namespace SeltaVel.Core.Pooling
{
	/// <summary>
	/// A pool of objects.
	/// </summary>
	public interface IPool
	{
	}
}
