/*
 * Describes a block that uses controls: its integer forward and propulsion forward, local position
 * and rotation, and world position. It gives positions relative to the centre of mass and to that
 * of the main hull, a priority, and a responder neighbour lookup.
 */
using SeltaVel.Core.Types;
using UnityEngine;

namespace SeltaVel.Common.Controls
{
	public interface IControlUser
	{
		Vector3i LocalPropulsionForwards { get; }

		Vector3i LocalForward { get; }

		Vector3i LocalPosition { get; }

		Quaternion LocalRotation { get; }

		Vector3 GameWorldPosition { get; }

		Vector3 GetPositionRelativeToCentreOfMass();

		Vector3 GetPositionRelativeToCentreOfMassOfMainHull();

		float GetPriority();

		string Name { get; }

		AdvRespondingModule GetResponderNeighbour(Vector3i direction, int identifier);

		bool IsOnSubConstructable { get; }
	}
}
