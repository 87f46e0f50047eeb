/*
 * Describes a stimulus user by name, world and local position and item number, and finds a
 * neighbouring module.
 */
using SeltaVel.Core.Types;
using UnityEngine;

namespace SeltaVel.Common.Controls.AdvStimulii
{
	public interface IStimuliiUser
	{
		string Name { get; }

		Vector3 GameWorldPosition { get; }

		Vector3i LocalPosition { get; }

		int itemNumber { get; }

		AdvStimuliiModule GetNeighbour(Vector3i localPosition, int identifier);
	}
}
