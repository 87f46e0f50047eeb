/*
 * Local-to-global direction conversion plus a MainThreadRotation getter.
 */
using UnityEngine;

namespace SeltaVel.Common.Vibrations
{
    public interface IVibrationRequirements
    {
        Vector3 SafeLocalDirectionToGlobalDirection(Vector3 dir);

        Quaternion MainThreadRotation { get; }
    }
}
