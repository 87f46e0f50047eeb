/*
 * Models one propulsion block as a thrust vector at a position, deriving its torque as the cross
 * product of the two. It also weights that torque by a clamped balance factor when asked how much
 * the block helps a requested torque.
 */
using UnityEngine;

namespace SeltaVel.Common.Controls.Thrusters
{
    //Represents a single thrusting controlled axis of the craft, as well as true constant such as its position and direction, it asserts its torque
    public class Thruster
    {
        public Vector3 Thrust { get; set; }

        private Vector3 _positionActual;
        public Vector3 PositionActual
        {
            get { return _positionActual; }
            set
            {
                _positionActual = value;
                // Setting the actual position also sets the used position, and that setter is what
                // recomputes Torque.
                PositionUsed = value;
            }
        }

        private Vector3 _positionUsed;
        public Vector3 PositionUsed
        {
            get { return _positionUsed; }
            set
            {
                _positionUsed = value;
                // Torque is recomputed only here, so a later change to Thrust shows up in Torque
                // only after a position is set again.
                Torque = Vector3.Cross(PositionUsed, Thrust);
            }
        }

        public bool UseThisThruster { get; set; }

        private float _balanceFactor = 1;
        public float BalanceFactor
        {
            get { return _balanceFactor; }
            set
            {
                // The range depends on AllowNegative at the moment of assignment. For example, 1.5
                // becomes 1, and -0.3 becomes 0 unless negatives are allowed.
                if (!AllowNegative)
                {
                    _balanceFactor = Mathf.Clamp01(value);
                }
                else
                {
                    _balanceFactor = Mathf.Clamp(value, -1f, 1f);
                }
            }
        }

        public bool AllowNegative { get; set; }
        public IPropulsionModule TheBlockItself { get; set; }

        //Represents the torque this thruster provides, dependant on position and thrust
        public Vector3 Torque { get; private set; }

        public Vector3 TorqueWithBalance => BalanceFactor * Torque;

        public float GetContributionToThisTorque(Vector3 torque)
        {
            var contribution = Vector3.Dot(Torque, torque);
            // Only helping contributions are scaled. With Torque (0,2,0) and balance 0.5, a
            // request of (0,3,0) gives 3, but a request of (0,-3,0) gives the full -6.
            if (contribution > 0)
            {
                contribution *= BalanceFactor;
            }
            return contribution;
        }

        //CONSTRUCTORS

        public Thruster(Vector3 positionActual, Vector3 thrust, IPropulsionModule B)
        {
            TheBlockItself = B;

            Thrust = thrust;
            // Thrust must be assigned before the position, or Torque would be built from a zero
            // thrust vector.
            PositionActual = positionActual;
        }
    }
}
