/*
 * Collects explosion forces aimed at one body and applies them once per fixed update, scaled so
 * the speed they add stays under a cap. The constructor subscribes to the fixed-update event, and
 * DisposeOf must be called to unsubscribe. AddExplosiveForce queues a force under a lock.
 * OnFixedUpdate sums the queue, scales it, hands the scaling to the subclass's Apply and then
 * clears the queue. SpeedHistory tracks recently added speed and decays each step.
 */
using System.Collections.Generic;
using SeltaVel.Core.Help;
using SeltaVel.Core.Timing;
using UnityEngine;

namespace SeltaVel.Common.Explosions
{
    public abstract class ExplosionRegulator : IExplosionRegulator
    {
        public abstract float UnityMass { get; }
        public abstract Vector3 OurPosition(Vector3 explosionPosition);
        protected abstract void Apply(float scaling);

        /// <summary>
        /// Static, so one cap is shared by every regulator.
        /// </summary>
        public static float SpeedCap = 50f;
        private readonly object LOCK = new object();

        protected List<ExplosionForce> Forces = new List<ExplosionForce>();
        public float SpeedHistory = 0;

        protected ExplosionRegulator()
        {
            GameEvents.FixedUpdateEvent.RegWithEvent(OnFixedUpdate);
        }


        public void DisposeOf()
        {
            GameEvents.FixedUpdateEvent.UnregWithEvent(OnFixedUpdate);
        }

        /// <summary>
        /// SpeedHistory decays by a factor of (1 − dt), floored at 0: dt 0.02 keeps 98%, and dt ≥ 1
        /// clears it.
        /// </summary>
        protected void OnFixedUpdate(ITimeStep t)
        {
            SpeedHistory *= Mathf.Max(0, 1f - t.DeltaTime);

            if (Forces.Count > 0)
            {
                lock (LOCK)
                {
                    float totalApplicable = 0f;

                    for (int A = 0; A < Forces.Count; A++)
                    {
                        totalApplicable += Forces[A].ForceMagnitudeAtPosition;
                    }

                    // The allowed total is mass times remaining headroom. Example: mass 10, cap 50
                    // and history 20 give headroom 30 and an allowed total of 300. A queued total
                    // of 600 scales by 0.5 and adds 30 to history. A total of 150 scales by 1 and
                    // adds 15, which is the applied impulse divided by mass.
                    float reduce = Mathf.Max(SpeedCap - SpeedHistory, 0);
                    float totalWithinOurMax = UnityMass * reduce;

                    // The total is positive because AddExplosiveForce never queues a force at or
                    // below zero. With no headroom, scaling is 0 and nothing is applied.
                    var scaling = Mathf.Min(1, totalWithinOurMax / totalApplicable);

                    var timesBy = Mathf.Min(1f, totalApplicable / totalWithinOurMax) * reduce;

                    SpeedHistory += timesBy;

                    Apply(scaling);

                    Forces.Clear();
                }
            }
        }

        /// <summary>
        /// Returns the queued force itself, or null when nothing reaches this body.
        /// </summary>
        public ExplosionForce AddExplosiveForce(float force, Vector3 position, float radius)
        {
            var OurPos = OurPosition(position);

            var direction = OurPos - position;

            // Direction is from the explosion to this body. Up is the fallback when the two
            // positions coincide, because a zero vector has no direction.
            if (position == OurPos)
            {
                direction = Vector3.up;
            }

            var distance = direction.magnitude;
            direction = direction.normalized;

            var AtPos = force * ScalingTerm(distance, radius);

            if (AtPos <= 0) // If its less than zero, there's no force, so just don't bother
            {
                return null;
            }

            var EF = new ExplosionForce
            {
                Position = position,
                ForceMagnitude = force,
                ExplosionRadius = radius,
                ForceMagnitudeAtPosition = AtPos,
                Direction = direction

            };

            lock (LOCK)
            {
                Forces.Add(EF);
            }

            return EF;
        }

        /// <summary>
        /// Full force within the radius, and beyond it the force falls off as radius/distance.
        /// Example: radius 5 at distance 10 gives 0.5. At distance 0 the ratio is infinite and
        /// clamps to 1.
        /// </summary>
        protected virtual float ScalingTerm(float distance, float radius)
        {
            return Clamping.Clamp(radius / distance, 0, 1f);
        }

    }
}
