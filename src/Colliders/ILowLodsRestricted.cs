using SeltaVel.Modding;

namespace SeltaVel.Common.Colliders
{
	/// <summary>
	/// Restricted access to the construct's low-detail chunks.
	/// </summary>
	public interface ILowLodsRestricted : IRestrictedModuleInterface
	{
	}
}
