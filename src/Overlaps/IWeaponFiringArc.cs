/*
 * Firing-arc limits: a Var<bool> switch, an azimuth flag, and a disallowed azimuth given the
 * turret's initial rotation.
 */
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using UnityEngine;

namespace SeltaVel.Common.Overlaps
{
    public interface IWeaponFiringArc
    {
        Var<bool> LimitationsEnabled { get; }

        bool AzimuthNotDisallowed { get; }

        float DisallowedAzimuthInTurretSpace(Quaternion turretInitialRotation);
    }
}
