/*
 * Supplies the MainThreadPosition and MainThreadRotation pair that a renderer reads.
 */
using UnityEngine;

namespace SeltaVel.Common.MovingParts.Axes
{
    public interface IRequiredToRender
    {
        Vector3 MainThreadPosition
        {
            get;
        }

        Quaternion MainThreadRotation
        {
            get;
        }
    }
}
