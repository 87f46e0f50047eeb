/*
 * Smoke source with read-only Position and Radius and settable Amount and Density floats.
 */
using UnityEngine;

namespace SeltaVel.Common.Obscuration
{
    public interface ISmoke
    {
        Vector3 Position
        {
            get;
        }

        float Radius
        {
            get;
        }

        float Amount
        {
            get;
            set;
        }

        float Density
        {
            get;
            set;
        }
    }
}
