/*
 * Full colliders interface that adds switching colliders on or off, with a bool result.
 */
using SeltaVel.Modding;

namespace SeltaVel.Common.Colliders
{
	public interface IColliders : ICollidersRestricted, IRestrictedModuleInterface, IFullModuleInterface
	{
		bool SetEnabled(bool onOff);
	}
}
