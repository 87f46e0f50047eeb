namespace SeltaVel.Core.Collections.Arrays
{
	/// <summary>
	/// Values kept by position.
	/// </summary>
	public interface IStorage<T>
	{
	}
}
