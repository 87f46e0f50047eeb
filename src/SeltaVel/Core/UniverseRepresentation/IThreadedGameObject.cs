using UnityEngine;

namespace SeltaVel.Core.UniverseRepresentation
{
	/// <summary>
	/// A game object's pose as last copied from the main thread, with conversions between its
	/// local space and world space that any thread may call.
	/// </summary>
	public interface IThreadedGameObject
	{
		Vector3 SafePosition { get; }

		Quaternion SafeRotation { get; }

		Vector3 SafeLocalToGlobal(Vector3 localPosition);

		Vector3 SafeGlobalToLocal(Vector3 globalPosition);

		Vector3 SafeLocalDirectionToGlobalDirection(Vector3 localDirection);

		Vector3 SafeGlobalDirectionToLocalDirection(Vector3 globalDirection);
	}
}
