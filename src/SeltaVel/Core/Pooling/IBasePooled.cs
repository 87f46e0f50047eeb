namespace SeltaVel.Core.Pooling
{
	/// <summary>
	/// Something kept in a pool.
	/// </summary>
	public interface IBasePooled
	{
	}
}
