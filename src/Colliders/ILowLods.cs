/*
 * Toggles LOD for the main and second camera, reruns all colliders, and is told of collider
 * removal or change.
 */
using SeltaVel.Modding;

namespace SeltaVel.Common.Colliders
{
	public interface ILowLods : ILowLodsRestricted, IRestrictedModuleInterface, IFullModuleInterface
	{
		void SetLodEnabled(bool onOff);
		void SetSecondCamLodEnabled(bool onOff);
		void RerunAllColliders();
		void ColliderRemoved(IBigCollider collider);
		void ColliderChanged(IBigCollider collider);
	}
}
