/*
 * Carries one drag summary: under-water and above-water areas with and without drag factors,
 * pitch, roll and yaw distance sums, and two centres of drag with their total weights. The full
 * constructor replaces any NaN with a fallback value and logs an error, so a bad input does not
 * spread into later sums. Combine overwrites an instance with the sum of two others, and the two
 * string methods format it for display and for error logs.
 */
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
using UnityEngine;
using SeltaVel.Core.Constants;

namespace SeltaVel.Common.Drag
{
    public class UnderOver
    {
        /// <summary>
        /// Leaves every value at zero and both positions at the zero vector; SkinCalcs uses such
        /// instances as targets for Combine.
        /// </summary>
        public UnderOver()
        {
        }

        /// <summary>
        /// For pitch, roll and yaw the above-water value comes before the under-water one, the
        /// reverse of the area pairs. A NaN area or moment sum becomes 100, a NaN position becomes
        /// the zero vector and a NaN weight becomes 1, each with a logged error; infinities pass
        /// through unchanged.
        /// </summary>
        public UnderOver(float areaUnderwater, float areaAbovewater, float areaUnderwaterFull, float areaAbovewaterFull, float pitchAdjustedAbovewater, float pitchAdjustedUnderwater, float rollAdjustedAbovewater, float rollAdjustedUnderwater, float yawAdjustedAbovewater, float yawAdjustedUnderwater, Vector3 totalLocalPosition, Vector3 totalLocalPositionNoDragFactor, float totalLocalPositionMultiplier, float totalLocalPositionMultiplierDragFactor)
        {
            if(float.IsNaN(areaUnderwater))
            {
                areaUnderwater = 100;
                AdvLogger.LogError("NaN found in areaUnderwater", LogKitCore.InternalErrors);
            }

            if (float.IsNaN(areaAbovewater) )
            {
                areaAbovewater = 100;
                AdvLogger.LogError("NaN found in areaAbovewater", LogKitCore.InternalErrors);
            }

            if (float.IsNaN(areaUnderwaterFull) )
            {
                areaUnderwaterFull = 100;
                AdvLogger.LogError("NaN found in areaUnderwaterFull", LogKitCore.InternalErrors);
            }

            if (float.IsNaN(areaAbovewaterFull) )
            {
                areaAbovewaterFull = 100;
                AdvLogger.LogError("NaN found in areaAbovewaterFull", LogKitCore.InternalErrors);
            }

            if (float.IsNaN(pitchAdjustedAbovewater) )
            {
                pitchAdjustedAbovewater = 100;
                AdvLogger.LogError("NaN found in pitchAdjustedAbovewater", LogKitCore.InternalErrors);
            }

            if (float.IsNaN(pitchAdjustedUnderwater) )
            {
                pitchAdjustedUnderwater = 100;
                AdvLogger.LogError("NaN found in pitchAdjustedUnderwater", LogKitCore.InternalErrors);
            }

            if (float.IsNaN(rollAdjustedAbovewater) )
            {
                rollAdjustedAbovewater = 100;
                AdvLogger.LogError("NaN found in rollAdjustedAbovewater", LogKitCore.InternalErrors);
            }

            if (float.IsNaN(rollAdjustedUnderwater) )
            {
                rollAdjustedUnderwater = 100;
                AdvLogger.LogError("NaN found in rollAdjustedUnderwater", LogKitCore.InternalErrors);
            }

            if (float.IsNaN(yawAdjustedAbovewater) )
            {
                yawAdjustedAbovewater = 100;
                AdvLogger.LogError("NaN found in yawAdjustedAbovewater", LogKitCore.InternalErrors);
            }

            if (float.IsNaN(yawAdjustedUnderwater) )
            {
                yawAdjustedUnderwater = 100;
                AdvLogger.LogError("NaN found in yawAdjustedUnderwater", LogKitCore.InternalErrors);
            }

            if (Vectors.HasNan(totalLocalPosition) )
            {
                totalLocalPosition = Vector3.zero;
                AdvLogger.LogError("NaN found in totalLocalPosition", LogKitCore.InternalErrors);
            }

            if (Vectors.HasNan(totalLocalPositionNoDragFactor))
            {
                totalLocalPositionNoDragFactor = Vector3.zero;
                AdvLogger.LogError("NaN found in totalLocalPositionNoDragFactor", LogKitCore.InternalErrors);
            }

            if (float.IsNaN(totalLocalPositionMultiplier) )
            {
                totalLocalPositionMultiplier = 1;
                AdvLogger.LogError("NaN found in totalLocalPositionMultiplier", LogKitCore.InternalErrors);
            }

            if (float.IsNaN(totalLocalPositionMultiplierDragFactor))
            {
                totalLocalPositionMultiplierDragFactor = 1;
                AdvLogger.LogError("NaN found in totalLocalPositionMultiplierDragFactor", LogKitCore.InternalErrors);
            }

            Under = areaUnderwater;
            Over = areaAbovewater;
            UnderFull = areaUnderwaterFull;
            OverFull = areaAbovewaterFull;
            OverPitchAdjusted = pitchAdjustedAbovewater;
            UnderPitchAdjusted = pitchAdjustedUnderwater;
            OverRollAdjusted = rollAdjustedAbovewater;
            UnderRollAdjusted = rollAdjustedUnderwater;
            OverYawAdjusted = yawAdjustedAbovewater;
            UnderYawAdjusted = yawAdjustedUnderwater;
            LocalPositionOfCoD = totalLocalPosition;
            LocalPositionofCoDForSkinFriction = totalLocalPositionNoDragFactor;
            CoDWeighting = totalLocalPositionMultiplier;
            CodSkinFrictionWeighting = totalLocalPositionMultiplierDragFactor;
        }

        /// <summary>
        /// Sum, over counted blocks, of each block's submerged share times its DragFactor.
        /// </summary>
        public float Under { get; set; } = 0;


        public float Over { get; set; } = 0;

        /// <summary>
        /// UnderFull and OverFull are the same shares without DragFactor, which comes to a block
        /// count in each medium when shares are whole.
        /// </summary>
        public float UnderFull { get; set; } = 0;

        public float OverFull { get; set; } = 0;

        /// <summary>
        /// Sums of each block's share times its RollDist, PitchDist or YawDist, kept separately for
        /// each medium.
        /// </summary>
        public float UnderRollAdjusted { get; set; } = 0;

        public float OverRollAdjusted { get; set; } = 0;

        public float UnderPitchAdjusted { get; set; } = 0;

        public float OverPitchAdjusted { get; set; } = 0;

        public float UnderYawAdjusted { get; set; } = 0;

        public float OverYawAdjusted { get; set; } = 0;

        /// <summary>
        /// Average local position weighted by share, DragFactor and the medium's drag coefficient
        /// (by DragFactor alone on the all-air path); zero when the total weight is zero.
        /// </summary>
        public Vector3 LocalPositionOfCoD { get; set; } = Vector3.zero;

        /// <summary>
        /// The same average computed without DragFactor in the weights.
        /// </summary>
        public Vector3 LocalPositionofCoDForSkinFriction { get; set; } = Vector3.zero;

        /// <summary>
        /// CoDWeighting and CodSkinFrictionWeighting are the divisors used for the two averages
        /// above.
        /// </summary>
        public float CoDWeighting { get; set; } = 0;

        public float CodSkinFrictionWeighting { get; set; } = 0;

        public override string ToString()
        {
            // Shows only the two drag-factored areas, not the full-area or moment terms.
            return "\tUnder " + Rounding.R1(Under) + "\tOver " + Rounding.R1(Over);
        }

        /// <summary>
        /// Labels the fields 0 to 13 in a fixed order, so log lines can be compared field by field.
        /// </summary>
        public string DescribeForErrorLog()
        {
            return $"v0:: 0:{Under} 1:{Over} 2:{UnderFull} 3:{OverFull} 4:{UnderRollAdjusted} 5:{OverRollAdjusted} 6:{UnderPitchAdjusted} 7:{OverPitchAdjusted} 8:{UnderYawAdjusted} 9:{OverYawAdjusted} 10:{LocalPositionOfCoD} 11:{LocalPositionofCoDForSkinFriction} 12:{CoDWeighting} 13:{CodSkinFrictionWeighting}";
        }

        /// <summary>
        /// Writes a + b into this instance for the ten area and moment terms; positions and weights
        /// keep whatever they held. a and b are not changed, and this may be the same object as a
        /// or b, because each field is read before it is written.
        /// </summary>
        public void Combine(UnderOver a, UnderOver b)
        {     
            this.Under = a.Under + b.Under;
            this.Over = a.Over + b.Over;
            this.UnderFull = a.UnderFull + b.UnderFull;
            this.OverFull = a.OverFull + b.OverFull;
            this.UnderRollAdjusted = a.UnderRollAdjusted + b.UnderRollAdjusted;
            this.OverRollAdjusted = a.OverRollAdjusted + b.OverRollAdjusted;
            this.UnderPitchAdjusted = a.UnderPitchAdjusted + b.UnderPitchAdjusted;
            this.OverPitchAdjusted = a.OverPitchAdjusted + b.OverPitchAdjusted;
            this.UnderYawAdjusted = a.UnderYawAdjusted + b.UnderYawAdjusted;
            this.OverYawAdjusted = a.OverYawAdjusted + b.OverYawAdjusted;
        }
    }
}
