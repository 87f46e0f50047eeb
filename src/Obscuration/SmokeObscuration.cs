using System;
using System.Collections.Generic;
using System.Linq;
using SeltaVel.Core.Geometry;
using SeltaVel.Core.Maths;
using UnityEngine;

namespace SeltaVel.Common.Obscuration
{
    /// <summary>
    /// Estimates how much a target is hidden by spherical smoke clouds between a sensor and the
    /// target.
    /// </summary>
    public static class SmokeObscuration
    {
        /// <summary>
        /// Distance scale for the exponential fall-off: ten units of density-weighted path through
        /// smoke gives a factor of e^-1, about 0.37.
        /// </summary>
        public const float VisualSmokeAttenuationDistance = 10.0f;

        /// <summary>
        /// Checks how much smoke is between the macro block and the AABB of the target
        /// </summary>
        /// <param name="detectionEquipmentPosition">Position of the detection equipment (NOT relative to construct center)</param>
        /// <param name="directionToTarget">Vector which points from the detection eqiupment to the target</param>
        /// <param name="rangeToTarget">Distance between the macro block and the construct center</param>
        /// <param name="targetAabb">AABB of the target</param>
        /// <param name="smokes"></param>
        /// <returns>A float value from 0 to 1 representing how much of the construct aabb is visible. 0 to 1 represents a 1 to 1 value detection chance</returns>
        public static float SmokeCheck(Vector3 detectionEquipmentPosition, Vector3 directionToTarget, float rangeToTarget,
            IAABB targetAabb, IEnumerable<ISmoke> smokes)
        {
            // The direction must be unit length for the dot-product projections below.
            directionToTarget.Normalize();
            float area;
            float r;
            Vector3 centerToSmokeInPixelSpace;
            float integratedPixels;

            // Calculate the area of the construct in pixel space (= projection of the area of the construct aabb onto a plane perpendicular to the target direction)
            {
                bool isXOutwards = directionToTarget.x > 0;
                bool isYOutwards = directionToTarget.y > 0;
                bool isZOutwards = directionToTarget.z > 0;
                
                // Three corners of the box are projected onto the plane perpendicular to the view,
                // and the parallelogram they span is used as the silhouette area.
                Vector3 orthogonalAxis1 = new Vector3(!isXOutwards ? targetAabb.m.x : targetAabb.M.x,
                    isYOutwards ? targetAabb.m.y : targetAabb.M.y,
                    isZOutwards ? targetAabb.m.z : targetAabb.M.z);

                Vector3 orthogonalAxis2 = new Vector3(isXOutwards ? targetAabb.m.x : targetAabb.M.x,
                    !isYOutwards ? targetAabb.m.y : targetAabb.M.y,
                    isZOutwards ? targetAabb.m.z : targetAabb.M.z);
                Vector3 orthogonalAxis3 = new Vector3(isXOutwards ? targetAabb.m.x : targetAabb.M.x,
                    isYOutwards ? targetAabb.m.y : targetAabb.M.y,
                    !isZOutwards ? targetAabb.m.z : targetAabb.M.z);

                orthogonalAxis1 -= Vector3.Dot(orthogonalAxis1, directionToTarget) * directionToTarget;
                orthogonalAxis2 -= Vector3.Dot(orthogonalAxis2, directionToTarget) * directionToTarget;
                orthogonalAxis3 -= Vector3.Dot(orthogonalAxis3, directionToTarget) * directionToTarget;

                Vector3 dir = orthogonalAxis2 - orthogonalAxis1;
                float length = dir.magnitude; 
                dir /= length;

                float width = Vector3.Distance(orthogonalAxis3, orthogonalAxis1 + Vector3.Dot(orthogonalAxis3 - orthogonalAxis1, dir) * dir);
                area = length * width;
                // The silhouette is treated as a circle of equal area, so the overlap with smoke
                // can use circle-to-circle formulas. Example: area 100 gives r = 5.64.
                r = Mathf.Sqrt(area / Mathf.PI);
                
                centerToSmokeInPixelSpace = targetAabb.center - detectionEquipmentPosition;
                integratedPixels = 1f;
            }

            foreach (var smoke in smokes)
            {
                var posRelativeToMain = smoke.Position - detectionEquipmentPosition;
                var distExtraMain = Vector3.Dot(posRelativeToMain, directionToTarget);

                // Smoke fully behind the sensor, or beyond the target range, cannot block the
                // view.
                if (distExtraMain < -smoke.Radius)
                    continue;
                
                if (distExtraMain > rangeToTarget)
                    continue;

                // A sensor inside a smoke cloud sees nothing, whatever the density.
                if (posRelativeToMain.sqrMagnitude < smoke.Radius * smoke.Radius)
                {
                    // Main block is inside of smoke, the target is ụ invisible behind 10 meter of smoke. not completely correct but whatever
                    integratedPixels = 0f;
                    break;
                }

                // Smoke level with the sensor or behind it cannot be projected to the target.
                if (distExtraMain <= 0)
                    continue;

                // Projecting onto the target's distance by similar triangles: a radius-2 cloud
                // halfway to a target 100 away appears with radius 4.
                var smokeRadiusProjectileToLocalWindow = smoke.Radius * rangeToTarget / distExtraMain;
                var smokePositionProjectedToLocalWindow = posRelativeToMain * (rangeToTarget / distExtraMain);

                var distSmokeCenterToGlobalCenter = Vector3.Distance(centerToSmokeInPixelSpace, smokePositionProjectedToLocalWindow);

                if (distSmokeCenterToGlobalCenter > r + smokeRadiusProjectileToLocalWindow)
                {
                    // Circles do not overlap
                    continue;
                }

                // Each case removes the covered fraction of the target disc, weighted by density.
                // Several clouds can add up, so the result is floored at zero.
                if (distSmokeCenterToGlobalCenter + r < smokeRadiusProjectileToLocalWindow)
                {
                    // circle is completely covered by smoke circle
                    integratedPixels -= smoke.Density;
                }
                else if (distSmokeCenterToGlobalCenter + smokeRadiusProjectileToLocalWindow < r)
                {
                    // circle completely covers the smoke circle
                    integratedPixels -= smoke.Density * smokeRadiusProjectileToLocalWindow * smokeRadiusProjectileToLocalWindow *
                                        Mathf.PI / area;
                }
                else
                {
                    // circles cross each other, solve integral
                    integratedPixels -= smoke.Density *
                                        GetCircleOverlapArea(r, smokeRadiusProjectileToLocalWindow, distSmokeCenterToGlobalCenter) / area;
                }

                if (integratedPixels <= 0f)
                {
                    integratedPixels = 0f;
                    break;
                }
            }

            return integratedPixels;
        }

        /// <summary>
        /// Lens area of two circles with radii R and r whose centres are d apart. It needs the
        /// circles to partly overlap, which the caller ensures.
        /// </summary>
        private static float GetCircleOverlapArea(float R, float r, float d)
        {
            // From http://mathworld.wolfram.com/Circle-CircleIntersection.html
            float c = (d * d - r * r + R * R) / (2 * d);
            float s = Mathf.Sqrt(R * R - c * c);
            float a1 = Mathf.Atan2(s, c);
            float a2 = Mathf.Atan2(s, d - c);

            return R * R * a1 + r * r * a2 - d * s;
        }


        public static bool IsObscuredBySmoke(Vector3 detectionEquipmentPosition, Vector3 directionToTarget,
            float rangeToTarget, IAABB targetAabb, IEnumerable<ISmoke> smokes)
        {
            // Returns true with probability 1 minus the visibility, so 0.3 visibility hides the
            // target 70% of the time.
            return UnityEngine.Random.Range(0f, 1f) > GetRandomPointObscuration(detectionEquipmentPosition,
                directionToTarget, rangeToTarget, targetAabb, smokes);
        }


        /// <summary>
        /// Returns how much the visual quality is reduced. Not really accurate, not realistic, fast and with no visual feedback
        /// </summary>
        /// <param name="detectionEquipmentPosition">Position of the detection equipment (NOT relative to construct center)</param>
        /// <param name="directionToTarget">Vector which points from the detection eqiupment to the target</param>
        /// <param name="rangeToTarget">Distance between the macro block and the construct center</param>
        /// <param name="targetAabb">AABB of the target</param>
        /// <param name="smokes"></param>
        public static float GetRandomPointObscuration(Vector3 detectionEquipmentPosition, Vector3 directionToTarget,
            float rangeToTarget, IAABB targetAabb, IEnumerable<ISmoke> smokes)
        {
            directionToTarget.Normalize();

            // Samples one random point in the target box, so repeated calls give different values.
            float randomX = UnityEngine.Random.Range(targetAabb.m.x, targetAabb.M.x);
            float randomY = UnityEngine.Random.Range(targetAabb.m.y, targetAabb.M.y);
            float randomZ = UnityEngine.Random.Range(targetAabb.m.z, targetAabb.M.z);

            // Randomly select one point on the construct
            var targetToDetector = new Vector3(randomX, randomY, randomZ) - detectionEquipmentPosition;

            // Project it onto a plane with normal = orthogonal to the location of the macro block and the construct center
            targetToDetector -= (Vector3.Dot(targetToDetector, directionToTarget) - rangeToTarget) *
                                directionToTarget;

            // Save distance and calculate direction of projected target position
            float distance = targetToDetector.magnitude;
            Vector3 direction = targetToDetector / distance;

            // Calculate the visual attenuation factor for each smoke object, and add their results together
            float attenuationFactorSum = 0;
            foreach (var smoke in smokes)
            {
                attenuationFactorSum +=
                    smoke.Density * GetDistanceThroughSmoke(direction, distance, smoke.Position - detectionEquipmentPosition,
                        smoke.Radius);
            }

            // Combine visual interference
            return Mathf.Exp(-attenuationFactorSum / VisualSmokeAttenuationDistance);
        }

        /// <summary>
        /// Maximum distance along the projectile which is inside of the specified sphere
        /// </summary>
        private static float GetDistanceThroughSmoke(Vector3 direction, float maxDistance, Vector3 smokePosition,
            float smokeRadius)
        {
            // See for explanation: http://www.lighthouse3d.com/tutorials/maths/ray-sphere-intersection/
            var result = QuadraticEquation.GetRoots(1.0f, -2.0f * Vector3.Dot(direction, smokePosition),
                smokePosition.sqrMagnitude - smokeRadius * smokeRadius, Single.NaN);

            // GetRoots is given NaN as its fallback, so a NaN root means the ray misses the
            // sphere.
            if (Single.IsNaN(result.y))
            {
                // The ray didn't even hit the sphere
                return 0f;
            }

            // Large ray with ridiculous directional vector. The chunk is closer then the physically possible hit position, so cull to the maximum distance
            return Mathf.Clamp(result.y, 0f, maxDistance) - Mathf.Clamp(result.x, 0f, maxDistance);
        }
    }
}
