using SeltaVel.Core.UniverseRepresentation;
using UnityEngine;

namespace Example.Host
{
	/// <summary>
	/// Where the construct is in the world: its transform, and the conversions between its local
	/// space and the world.
	/// </summary>
	public partial class HostConstruct : ILocalsToGlobals, IThreadedGameObject
	{
		public readonly Transform Transform = new GameObject("construct").transform;

		public Vector3 SafePosition => Transform.position;

		public Quaternion SafeRotation => Transform.rotation;

		public Vector3 SafeLocalToGlobal(Vector3 localPosition) => Transform.TransformPoint(localPosition);

		public Vector3 SafeGlobalToLocal(Vector3 globalPosition) => Transform.InverseTransformPoint(globalPosition);

		public Vector3 SafeLocalDirectionToGlobalDirection(Vector3 localDirection) => Transform.TransformDirection(localDirection);

		public Vector3 SafeGlobalDirectionToLocalDirection(Vector3 globalDirection) => Transform.InverseTransformDirection(globalDirection);

		public Quaternion SafeLocalRotationToGlobalRotation(Quaternion localRotation) => Transform.rotation * localRotation;
	}
}
