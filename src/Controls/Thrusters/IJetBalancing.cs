/*
 * Full jet balancing interface that adds sound effects driven by vehicle velocity and engine power
 * fraction.
 */
using SeltaVel.Modding;
using UnityEngine;

namespace SeltaVel.Common.Controls.Thrusters
{
	public interface IJetBalancing : IJetBalancingRestricted, IRestrictedModuleInterface, IFullModuleInterface
	{
		void SoundEffects(Vector3 vehicleVelocity, float enginePowerFraction);
	}
}
