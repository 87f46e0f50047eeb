/*
 * Estimates a construct's motion from successive samples. Each MeasureData call derives angular
 * velocity from the rotation change since the last call and gets linear velocity from the
 * subclass. It differences both against the stored previous values over GameTimer's cached delta
 * time. The query methods then combine those stored global rates with a local offset or a
 * direction.
 */
using System.Runtime.CompilerServices;
using SeltaVel.Common.Modules;
using SeltaVel.Core.Help;
using SeltaVel.Core.Timing;
using Newtonsoft.Json;
using UnityEngine;

namespace SeltaVel.Common.Vibrations
{
    public abstract class VibrationModule<TConstruct, TBlock, TBlockPart> : AbstractAllConstructModule<TConstruct, TBlock, TBlockPart>, IVibration where TConstruct : IVibrationRequirements
    {
        protected Vector3 _globalAngularAcceleration;
        protected Vector3 _globalAngularVelocity;
        protected Vector3 _globalLinearRates;
        protected Vector3 _globalLinearAcceleration;

        protected Quaternion _lastRotation;

        protected VibrationModule(TConstruct construct) : base(construct)
        {

        }

        protected abstract Vector3 GetGlobalVelocity();


        public void MeasureData()
        {
            float dt = GameTimer.Instance.DeltaTimeCache;

            // MeasureAngularVelocity takes _lastRotation by ref, so each call measures the change
            // since the previous call.
            Vector3 angularVelocity = _construct.MainThreadRotation.MeasureAngularVelocity(ref _lastRotation);
            Vector3 linearVelocity = GetGlobalVelocity();


            // Acceleration is (new - old) / dt. For example, going from 2 to 3 rad/s over 0.02 s
            // gives 50 rad/s². The stored values start at zero, so the first call yields velocity
            // / dt, and dt must be non-zero.
            _globalAngularAcceleration = (angularVelocity - _globalAngularVelocity) / dt;
            _globalAngularVelocity = angularVelocity;

            _globalLinearAcceleration = (linearVelocity - _globalLinearRates) / dt;
            _globalLinearRates = linearVelocity;
        }

        public Vector3 GetLinearRate(Vector3 localPosition)
        {
            // Velocity of a point is ω × r + v, where r is the local offset rotated into global
            // axes.
            Vector3 global = _construct.SafeLocalDirectionToGlobalDirection(localPosition);

            Vector3 local1 = Vector3.Cross(_globalAngularVelocity, global);


            Vector3 linearRate = local1 + _globalLinearRates;

            return linearRate;
        }


        public Vector3 GetLinearAcceleration(Vector3 localPosition)
        {
            Vector3 global = _construct.SafeLocalDirectionToGlobalDirection(localPosition);

            // Same composition as GetLinearRate, but using angular acceleration: α × r plus the
            // linear acceleration.
            Vector3 local1 = Vector3.Cross(_globalAngularAcceleration, global);


            Vector3 linearRate = local1 + _globalLinearAcceleration;

            return linearRate;
        }


        public Vector3 GetAngularRateOfLineOfSight(Vector3 globalDirection)
        {
            // Scales ω by 1 - |cos| of the angle between the direction and the rotation axis. A
            // parallel direction gives zero, a perpendicular one gives the full ω, and dot 0.5
            // gives half.
            float dot = Vector3.Dot(globalDirection.normalized, _globalAngularVelocity.normalized);


            return _globalAngularVelocity * (1f - Mathf.Abs(dot));
        }

        public Vector3 GetAngularAccelerationOfLineOfSight(Vector3 globalDirection)
        {
            float dot = Vector3.Dot(globalDirection.normalized, _globalAngularAcceleration.normalized);


            return _globalAngularAcceleration * (1f - Mathf.Abs(dot));
        }

    }
}
