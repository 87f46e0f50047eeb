/*
 * Declares a vehicle's force set. Forces are added through the restricted interface, combined with
 * the centres of mass and rotation into a requested force copy, joined by drag, and applied to a
 * Rigidbody. It keeps the last forces and their count, server-provided and client-interpolated
 * totals, and a lock object.
 */
using SeltaVel.Common.Drag;
using SeltaVel.Core.UniverseRepresentation;
using UnityEngine;

namespace SeltaVel.Common.Forces
{
    public interface IVehicleForces : IVehicleForcesRestricted
    {
        void CleanUpOnDestroy();

        VehicleTotalForceSet CalculatedForce { get; }

        Drags DragForce { get; }

        VehicleTotalForceCopy AddDragForceToCalculation(Drags force, Vector3 v, float m, Vector3 GCOM, UnityEngine.Vector3 LCOM, IThreadedGameObject iSafe);

        object Lock { get; }

        IVehicleForce[] LastForces { get; }

        int LastForceCount { get; }

        VehicleTotalForceSet ServerProvidedForce { get; set; }

        VehicleTotalForceSet ClientInterpolatedForce { get; set; }

        VehicleTotalForceCopy CalculateRequestedForces(Vector3 globalCentreOfMass, Vector3 localCentreOfMass, Quaternion vehicleRotation);

        void ApplyRequestedForce(Rigidbody R, VehicleTotalForceCopy forces, bool networkIsResponding = true);

        /// <summary>
        /// Applies forces to the Rigidbody from a threaded object, without taking a precomputed
        /// VehicleTotalForceCopy as ApplyRequestedForce does.
        /// </summary>
        void ApplyRequestedForcesDirectly(Rigidbody R, IThreadedGameObject gameObject);
    }
}
