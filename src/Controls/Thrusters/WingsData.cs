/*
 * Stores the torque of a force applied at a position, computed once as their cross product.
 */
using UnityEngine;

namespace SeltaVel.Common.Controls.Thrusters
{
    public class WingsData
    {
        public Vector3 Torque { get; }

        public WingsData(Vector3 positionActual, Vector3 thrust)
        {
            Torque = Vector3.Cross(positionActual, thrust);
        }
    }
}
