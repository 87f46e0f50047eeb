namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// The syncer that modules register their packages with. This code calls nothing on it.
	/// </summary>
	public interface IAutoSyncProto
	{
	}
}
