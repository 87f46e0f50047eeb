using UnityEngine;

namespace SeltaVel.Core.UniverseRepresentation
{
	/// <summary>
	/// Turns a construct's local positions, directions and rotations into world ones; safe to call
	/// from any thread.
	/// </summary>
	public interface ILocalsToGlobals
	{
		Vector3 SafeLocalToGlobal(Vector3 localPosition);

		Vector3 SafeLocalDirectionToGlobalDirection(Vector3 localDirection);

		Quaternion SafeLocalRotationToGlobalRotation(Quaternion localRotation);
	}
}
