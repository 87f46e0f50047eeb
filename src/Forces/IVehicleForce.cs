/*
 * Declares one force on a vehicle, stamped with a frame number, with a type and optional excess
 * torque. It has a global position found from a threaded object and local centre of mass, and a
 * release attempt returning an ObjectUsage.
 */
using System;
using SeltaVel.Core.ObjectPooling.Concurrency.Simple;
using SeltaVel.Core.UniverseRepresentation;
using UnityEngine;

namespace SeltaVel.Common.Forces
{
	public interface IVehicleForce
	{
		ulong Frame { get; }

		Vector3 GetGlobalPosition(IThreadedGameObject gameObject, Vector3 lcom);

		Vector3 Force { get; }

		enumForceType Type { get; }

		bool ExcessTorqueSet { get; }

		Vector3 ExcessTorque { get; }

		/// <summary>
		/// Torque is passed by ref so each force can add into one shared total.
		/// </summary>
		void AddTorque(Vector3 lcom, Vector3 gcom, Quaternion vehicleRotation, ref Vector3 torque);

		ObjectUsage TryRelease();
	}
}
