using SeltaVel.Modding;
using UnityEngine;

namespace SeltaVel.Common.Vibrations
{
    /// <summary>
    /// Full vibration module: measured once a frame, and gives the turning of lines of sight.
    /// </summary>
    public interface IVibration : IVibrationRestricted, IRestrictedModuleInterface, IFullModuleInterface
    {
        void MeasureData();
        Vector3 GetAngularRateOfLineOfSight(Vector3 globalDirection);
        Vector3 GetAngularAccelerationOfLineOfSight(Vector3 globalDirection);
    }
}
