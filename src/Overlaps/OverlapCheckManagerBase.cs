/*
 * Steps a turret-like object toward a requested azimuth and elevation at a fixed angular speed,
 * checking each candidate pose with a subclass overlap test before committing to it. Both
 * interface entry points normalise the demand and call RunInternal, which computes one step per
 * axis and passes it to CheckDemand. CheckDemand tries the full pose first, then the pose with
 * elevation held, then the pose with azimuth held. Test results are cached per whole degree in a
 * 360 by 181 grid until Reset runs, which ResetNeeded triggers on the next test. CurrentAzimuth
 * and CurrentElevation change only through DoTheMove.
 */
using SeltaVel.Core.Constants;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Maths;
using UnityEngine;

namespace SeltaVel.Common.Overlaps
{
    public abstract class OverlapCheckManagerBase<TPlatform> : IOverlapCheckManager<TPlatform>
        where TPlatform : IOverlapObject
    {
        /// <summary>
        /// Cache indexed by [azimuth degree, elevation degree + 90], where 0 means not tested, 1
        /// means blocked and 2 means clear. Reset allocates it.
        /// </summary>
        private int[,] _checkResult;

        /// <summary>
        /// The turret's rest rotation. Demanded angles are relative to it, and world directions are
        /// converted into its frame.
        /// </summary>
        private readonly Quaternion _initialLocalRotation;

        private bool _allowAzimuth;

        private bool _allowElevation;

        /// <summary>
        /// Setting this makes the next overlap test discard the cache first.
        /// </summary>
        public bool ResetNeeded { get; set; }

        public float CurrentAzimuth { get; private set; }

        public float CurrentElevation { get; private set; }

        public float SpeedInDegreesPerSecond { get; set; }

        public bool IsClient { get; set; }

        protected abstract bool DoComparison(TPlatform objectTransform, TPlatform parentTransform,
            Quaternion directionAsQuaternion);

        protected OverlapCheckManagerBase(AxesCount axisToUse, Quaternion initialLocalRotation)
        {
            // Reset runs here because TestRotation indexes _checkResult directly. The speed then
            // defaults to 20 degrees per second.
            SetAxis(axisToUse);

            _initialLocalRotation = initialLocalRotation;
            Reset();
            SpeedInDegreesPerSecond = 20f;
        }

        public void SetAxis(AxesCount axisToUse)
        {
            switch (axisToUse)
            {
                case AxesCount.AzimuthOnly:
                    _allowAzimuth = true;
                    _allowElevation = false;
                    break;

                case AxesCount.TwoAxis:
                    _allowAzimuth = true;
                    _allowElevation = true;
                    break;

                case AxesCount.ElevationOnly:
                    _allowAzimuth = false;
                    _allowElevation = true;
                    break;

                default:
                    // An unknown value is logged and then falls back to azimuth-only movement.
                    AdvLogger.LogError($"Unknown AxesCount '{axisToUse}'");
                    _allowAzimuth = true;
                    _allowElevation = false;
                    break;
            }
        }

        /// <summary>
        /// This allows us to run to an azimuth elevation, world face rather than local face. This is gonna be used for aircraft
        /// </summary>
        bool IOverlapCheckManager<TPlatform>.RunDesiredAzEl(
            float desiredAzimuth,
            float desiredElevation,
            TPlatform objectTransform,
            TPlatform constructTransform,
            IWeaponFiringArc limitations,
            float dt)
        {
            desiredAzimuth = Angles.FixRot(desiredAzimuth);

            // Call this to get it into range -180 to 180 as it should be.
            desiredElevation = Angles.FixRot180To180(desiredElevation);

            return RunInternal(desiredAzimuth, desiredElevation, objectTransform, constructTransform, limitations, dt);
        }

        bool IOverlapCheckManager<TPlatform>.RunDesiredWorldDirection(Vector3 worldDirectionToFace, TPlatform objectTransform,
            TPlatform constructTransform,
            IWeaponFiringArc limitations, float dt)
        {
            // The local euler y angle is used as azimuth and x as elevation.
            var local = LocalEulerAngles(worldDirectionToFace, constructTransform);
            var desiredAzimuth = local.y;
            var desiredElevation = local.x;

            desiredAzimuth = Angles.FixRot(desiredAzimuth);
            desiredElevation = Angles.FixRot180To180(desiredElevation);

            return RunInternal(desiredAzimuth, desiredElevation, objectTransform, constructTransform, limitations, dt);
        }

        private Vector3 LocalEulerAngles(Vector3 worldDirectionToFace, TPlatform constructTransform)
        {
            var lookingDirection = Vector3.forward;
            // A zero world direction is replaced by forward so that LookRotation always gets a
            // non-zero vector.
            if (worldDirectionToFace != Vector3.zero)
            {
                lookingDirection = constructTransform.SafeGlobalDirectionToLocalDirection(worldDirectionToFace);
            }

            // Undoing the rest rotation makes the angles relative to it, which matches CheckDemand
            // re-applying _initialLocalRotation.
            var adjusted = _initialLocalRotation.Inverse() * lookingDirection;
            var rotation = adjusted.LookRotation(Vector3.up);
            return rotation.eulerAngles;
        }

        private bool RunInternal(float desiredAzimuth, float desiredElevation, TPlatform objectTransform,
            TPlatform constructTransform,
            IWeaponFiringArc limitations, float dt)
        {
            var degreesOfMovement = SpeedInDegreesPerSecond * dt;

            // A zero step, from a speed or dt of 0, returns false without testing or moving.
            if (degreesOfMovement == 0f)
            {
                return false;
            }

            var azimuthDemand = GetAzimuthDemand(desiredAzimuth, degreesOfMovement, limitations);
            var elevationDemand = GetElevationDemand(desiredElevation, degreesOfMovement);

            return CheckDemand(azimuthDemand, elevationDemand, objectTransform, constructTransform);
        }

        private bool CheckDemand(float azimuthDemand, float elevationDemand, TPlatform subConstruct,
            TPlatform mainConstruct)
        {
            // A locked axis is demanded at 0, so a single-axis turret is driven back to 0 on its
            // other axis.
            if (!_allowElevation)
            {
                elevationDemand = 0f;
            }

            if (!_allowAzimuth)
            {
                azimuthDemand = 0f;
            }

            var tolerance = 0.001;
            // When both axes are already within 0.001 degrees of the demand, there is nothing to
            // test or move.
            if (Mathf.Abs(azimuthDemand - CurrentAzimuth) < tolerance &&
                Mathf.Abs(elevationDemand - CurrentElevation) < tolerance)
            {
                return true;
            }

            // Euler takes elevation as x and azimuth as y, the same order in which
            // LocalEulerAngles reads them back.
            var directionAsQuaternion = _initialLocalRotation * QuaternionSafe.Euler(elevationDemand, azimuthDemand, 0.0f);
            // Clients apply the step directly, skipping both the overlap test and the cache.
            if (IsClient)
            {
                DoTheMove(azimuthDemand, elevationDemand, directionAsQuaternion, subConstruct);
                return true;
            }

            // A bit complicated, but basically, if we can't perform our movement, we should instead, try two cheaper options
            // elevation only, and az only
            if (TestRotation(azimuthDemand, elevationDemand, directionAsQuaternion, subConstruct, mainConstruct))
            {
                return true;
            }

            // Each fallback holds one axis at its current value and tests that pose.
            if (elevationDemand != CurrentElevation)
            {
                if (TestRotation(azimuthDemand, CurrentElevation, _initialLocalRotation * QuaternionSafe.Euler(CurrentElevation, azimuthDemand, 0.0f), subConstruct, mainConstruct))
                {
                    return true;
                }
            }

            if (azimuthDemand != CurrentAzimuth)
            {
                if (TestRotation(CurrentAzimuth, elevationDemand, _initialLocalRotation * QuaternionSafe.Euler(elevationDemand, CurrentAzimuth, 0.0f), subConstruct, mainConstruct))
                {
                    return true;
                }
            }

            return true;
        }

        private bool TestRotation(float azimuthDemand, float elevationDemand, Quaternion directionAsQuaternion,
            TPlatform objectTransform, TPlatform parentTransform)
        {
            if (ResetNeeded)
                Reset();

            // Truncation maps every pose within a whole degree to one cell. Azimuth 45.7 with
            // elevation -12.3 looks up [45, 78], because the int cast rounds toward zero.
            int azimuthLookup = (int) azimuthDemand;
            int elevationLookup = (int) elevationDemand;

            // Out-of-range values are clamped rather than wrapped, so they share the edge cells.
            if (azimuthLookup < 0)
            {
                azimuthLookup = 0;
            }
            else if (azimuthLookup >= 360)
            {
                azimuthLookup = 359;
            }

            if (elevationLookup > 90)
            {
                elevationLookup = 90;
            }
            else if (elevationLookup < -90)
            {
                elevationLookup = -90;
            }

            var thereIsAClearTrajectory = false;
            var result = _checkResult[azimuthLookup, elevationLookup + 90];

            // DoComparison runs only for an untested cell. Its result is stored, so later poses in
            // that cell reuse it until Reset.
            if (result == 0)
            {
                thereIsAClearTrajectory = DoComparison(objectTransform, parentTransform, directionAsQuaternion);

                if (thereIsAClearTrajectory)
                {
                    _checkResult[azimuthLookup, elevationLookup + 90] = 2;
                }
                else
                {
                    _checkResult[azimuthLookup, elevationLookup + 90] = 1;
                }
            }
            else if (result == 1)
            {
                thereIsAClearTrajectory = false;
            }
            else if (result == 2)
            {
                thereIsAClearTrajectory = true;
            }

            // The move is committed only for a clear pose, so a blocked test leaves the current
            // angles unchanged.
            if (thereIsAClearTrajectory)
            {
                DoTheMove(azimuthDemand, elevationDemand, directionAsQuaternion, objectTransform);
            }

            return thereIsAClearTrajectory;
        }

        /// <summary>
        /// The base version only records the normalised angles; it is virtual, so subclasses can
        /// add to it.
        /// </summary>
        public virtual void DoTheMove(float azimuth, float elevation, Quaternion directionAsQuaternion,
            TPlatform objectTransform)
        {
            CurrentAzimuth = Angles.FixRot(azimuth);
            CurrentElevation = Angles.FixRot180To180(elevation);
        }

        private float GetAzimuthDemand(float desiredAzimuth, float degreesOfMovement, IWeaponFiringArc limitations)
        {
            var azimuthDemand = CurrentAzimuth;

            // If the shortest remaining turn is within one step, the demand snaps to the target.
            // Otherwise it moves by exactly one step.
            if (Mathf.Abs(Angles.SmallestAngle(azimuthDemand, desiredAzimuth)) > degreesOfMovement)
            {
                // The plain direction is used when there are no limits, the limits are off, or
                // AzimuthNotDisallowed is set. Otherwise GetAzimuthDirection picks the side that
                // avoids the disallowed azimuth.
                if (limitations == null || !limitations.LimitationsEnabled || limitations.AzimuthNotDisallowed)
                {
                    if (Angles.Clockwise(CurrentAzimuth, desiredAzimuth) > 0f)
                    {
                        azimuthDemand += degreesOfMovement;
                    }
                    else
                    {
                        azimuthDemand -= degreesOfMovement;
                    }
                }
                else
                {
                    if (GetAzimuthDirection(CurrentAzimuth, desiredAzimuth, limitations.DisallowedAzimuthInTurretSpace(_initialLocalRotation)) >
                        0f)
                    {
                        azimuthDemand += degreesOfMovement;
                    }
                    else
                    {
                        azimuthDemand -= degreesOfMovement;
                    }
                }
            }
            else
            {
                azimuthDemand = desiredAzimuth;
            }

            azimuthDemand = Angles.FixRot(azimuthDemand);
            return azimuthDemand;
        }

        /// <summary>
        /// Starts from the direction Clockwise gives (+1 or -1) and shifts negative angles up by
        /// 360. It reverses the direction when the disallowed angle lies on the path that direction
        /// would take. With current 10, desired 100, disallowed 50 and a positive Clockwise result,
        /// the first test holds and -1 is returned, so the turret goes the long way round.
        /// </summary>
        private float GetAzimuthDirection(float current, float desired, float disallowed)
        {
            var direction = Angles.Clockwise(current, desired) > 0 ? 1 : -1;
            
            if (current < 0)
                current += 360;

            if (desired < 0)
                desired += 360;

            if (disallowed < 0)
                disallowed += 360;

            if (desired > current && direction == 1 && disallowed < desired && disallowed > current)
            {
                return -direction;
            }

            if (desired < current && direction == 1 && (disallowed < desired || disallowed > current))
            {
                return -direction;
            }

            if (current < desired && direction == -1 && (disallowed > desired || disallowed < current))
            {
                return -direction;
            }

            if (desired < current && direction == -1 && disallowed > desired && disallowed < current)
            {
                return -direction;
            }

            return direction;
        }

        /// <summary>
        /// Elevation is stepped like azimuth, but without firing-arc limits and without wrapping.
        /// </summary>
        private float GetElevationDemand(float desiredElevation, float degreesOfMovement)
        {
            // This is so that we can flip ourselves over
            desiredElevation = Angles.FixRot180To180(desiredElevation);

            var elevationDemand = CurrentElevation;

            if (Mathf.Abs(elevationDemand - desiredElevation) > degreesOfMovement)
            {
                if (Angles.Clockwise(CurrentElevation, desiredElevation) > 0f)
                {
                    elevationDemand += (degreesOfMovement);
                }
                else
                {
                    elevationDemand -= (degreesOfMovement);
                }
            }
            else
            {
                elevationDemand = desiredElevation;
            }

            // The clamp keeps the demand within -90 to 90, so a target beyond 90 never pushes the
            // demand past 90.
            elevationDemand = Mathf.Clamp(elevationDemand, -90f, 90f);
            return elevationDemand;
        }

        private void Reset()
        {
            // Allocating a fresh grid clears every cached result. Its 181 columns cover elevation
            // -90 to 90 inclusive.
            _checkResult = new int[360, 181];
            ResetNeeded = false;
        }
    }
}
