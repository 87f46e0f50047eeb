/*
 * Restricted queries returning linear rate and acceleration vectors at a given local position.
 */
using SeltaVel.Modding;
using UnityEngine;

namespace SeltaVel.Common.Vibrations
{
    public interface IVibrationRestricted : IRestrictedModuleInterface
    {
        Vector3 GetLinearRate(Vector3 localPosition);
        Vector3 GetLinearAcceleration(Vector3 localPosition);
    }
}
