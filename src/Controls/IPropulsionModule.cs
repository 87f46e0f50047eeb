/*
 * A responding module for propulsion. It reports its block type, orientation to the construct,
 * nominal and placement force, local max force vector and full-power force, and can turn into a
 * Thruster. It holds flags for negative thrust, PID and thrust balancing.
 */
using System;
using SeltaVel.Common.Controls.AdvStimulii;
using SeltaVel.Common.Controls.Thrusters;
using UnityEngine;

namespace SeltaVel.Common.Controls
{
	public interface IPropulsionModule : IRespondingModule, IModule
	{
		PropulsionBlockType Type { get; }

		Orientations OrientationWithRespectToConstruct { get; }

		bool AllowNegative { get; set; }

		PropulsionRequestCounter Request { get; }

		float NominalMaxForce { get; }

		float PlacementForceFraction { get; }

		Thruster ToThruster();

		Vector3 LocalMaxForceVector { get; }

		float GetForceToApplyAssumingFullPower();

		string Name { get; }

		bool NeedsPower { get; }

		/// <summary>
		/// Takes an engine power value and returns a float for the noise level.
		/// </summary>
		float GetValueForNoiseLevel(float enginePower);

		AdvStimuliiModule OptionalControlModule { get; set; }

		bool IsPidAllowed { get; set; }

		bool AllowBalancingOfThrust { get; }
	}
}
