/*
 * Declares how propulsion modules are added to and removed from balancing and listed in Modules.
 * It exposes a balanced set for each of twelve moves and rotations, a full thruster set, a
 * propulsion score, and thruster counts by medium.
 */
using System.Collections.Generic;
using SeltaVel.Constructs.Modules.Main.JetBalancing;
using SeltaVel.Modding;

namespace SeltaVel.Common.Controls.Thrusters
{
	public interface IJetBalancingRestricted : IRestrictedModuleInterface
	{
		float GetPropulsionScore();

		void AddPropulsion(IPropulsionModule B);

		void RemovePropulsion(IPropulsionModule B);

		List<IPropulsionModule> Modules { get; }

		BalanceSet BalancedRollLeft { get; }

		BalanceSet BalancedRollRight { get; }

		BalanceSet BalancedForwards { get; }

		BalanceSet BalancedBackwards { get; }

		BalanceSet BalancedSideStepLeft { get; }

		BalanceSet BalancedSideStepRight { get; }

		BalanceSet BalancedUpwards { get; }

		BalanceSet BalancedDownwards { get; }

		BalanceSet BalancedNoseDown { get; }

		BalanceSet BalancedNoseUp { get; }

		BalanceSet BalancedYawLeft { get; }

		BalanceSet BalancedYawRight { get; }

		ThrusterSet FullThrusterSet { get; }

		/// <summary>
		/// Counts come as separate ints for self-powered, water, air, space and combined
		/// air-and-space thrusters.
		/// </summary>
		int SelfPoweredPropulsion { get; }

		int WaterThrusters { get; }

		int AirThrusters { get; }

		int SpaceThrusters { get; }

		int AirAndSpaceThrusters { get; }
	}
}
