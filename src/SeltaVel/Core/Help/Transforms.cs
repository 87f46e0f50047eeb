/*
 * Each conversion has a partner that goes back the other way. Points are rotated and then offset
 * by the frame position, while directions and rotations are only rotated. The reverse methods undo
 * these steps with the inverse rotation.
 */
using UnityEngine;

namespace SeltaVel.Core.Help
{
	/// <summary>
	/// Moves points, directions and rotations between a frame (position, rotation) and its parent
	/// space.
	/// </summary>
	public static class Transforms
	{
		public static Vector3 LocalToGlobal(Vector3 local, Vector3 framePosition, Quaternion frameRotation) => framePosition + frameRotation * local;

		/// <summary>
		/// Subtracts the frame position before unrotating, the reverse of LocalToGlobal's order.
		/// With the frame at (1,0,0) turned 90° about y, (2,0,0) gives back (0,0,1).
		/// </summary>
		public static Vector3 GlobalToLocal(Vector3 global, Vector3 framePosition, Quaternion frameRotation) => Quaternion.Inverse(frameRotation) * (global - framePosition);

		public static Vector3 LocalDirectionToGlobalDirection(Vector3 local, Quaternion frameRotation) => frameRotation * local;

		public static Vector3 GlobalDirectionToLocalDirection(Vector3 global, Quaternion frameRotation) => Quaternion.Inverse(frameRotation) * global;

		public static Quaternion LocalRotationToGlobalRotation(Quaternion local, Quaternion frameRotation) => frameRotation * local;

		public static Quaternion GlobalRotationToLocalRotation(Quaternion global, Quaternion frameRotation) => Quaternion.Inverse(frameRotation) * global;
	}
}
