namespace SeltaVel.Core.Pooling
{
	/// <summary>
	/// Something a pool hands out and takes back.
	/// </summary>
	public interface IPooled
	{
	}
}
