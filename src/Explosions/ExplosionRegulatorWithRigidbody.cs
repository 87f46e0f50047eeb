/*
 * Regulator for a Unity Rigidbody that uses the body's mass and centre of mass and applies each
 * queued force as an impulse.
 */
using UnityEngine;

namespace SeltaVel.Common.Explosions
{
    public class ExplosionRegulatorWithRigidbody : ExplosionRegulator
    {
        public ExplosionRegulatorWithRigidbody(Rigidbody rigidbody)
        {
            _rigidbody = rigidbody;
        }

        private readonly Rigidbody _rigidbody;


        public override float UnityMass => _rigidbody.mass;

        /// <summary>
        /// The explosion position is ignored, so every force is aimed at the centre of mass.
        /// </summary>
        public override Vector3 OurPosition(Vector3 explosionPosition)
        {
            return _rigidbody.worldCenterOfMass;
        }

        /// <summary>
        /// Impulse mode changes velocity by impulse over mass, which matches the speed accounting
        /// in the base class.
        /// </summary>
        protected override void Apply(float scaling)
        {
            for (int A = 0; A < Forces.Count; A++)
            {
                ExplosionForce ef = Forces[A];

                _rigidbody.AddForce(ef.Direction * ef.ForceMagnitudeAtPosition * scaling, ForceMode.Impulse);
            }
        }
    }
}
