/*
 * Moves an object over a time step dt, either toward a desired azimuth and elevation or toward a
 * world direction, given object and construct platforms and firing-arc limits; both forms return a
 * bool.
 */
using UnityEngine;

namespace SeltaVel.Common.Overlaps
{
    /// <summary>
    /// Constraining TPlatform to IOverlapObject lets implementations turn world directions into a
    /// platform's local direction.
    /// </summary>
    public interface IOverlapCheckManager<TPlatform> where TPlatform : IOverlapObject
    {
        bool ResetNeeded
        {
            get;
            set;
        }

        bool RunDesiredAzEl(float desiredAzimuth, float desiredElevation, TPlatform objectTransform, TPlatform constructTransform, IWeaponFiringArc limitations, float dt);
        bool RunDesiredWorldDirection(Vector3 worldDirection, TPlatform objectTransform, TPlatform constructTransform, IWeaponFiringArc limitations, float dt);
        float SpeedInDegreesPerSecond { get; set; }
        float CurrentAzimuth { get; }
        float CurrentElevation { get; }
        bool IsClient { get; set; }
        void DoTheMove(float azimuth, float elevation, Quaternion directionAsQuaternion, TPlatform objectTransform);
    }
}
