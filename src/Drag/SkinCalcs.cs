/*
 * Estimates, for a body built of blocks, how much drag-bearing surface faces each of six local
 * directions and how it splits between water and air, with drag centres and moment-weighted sums.
 * SetLists hands in one block list per direction. Each DoADragCalc call, under LOCK, refreshes one
 * axis in a rotating X, Y, Z order (and, at high speed, small lists on every call) by running
 * UnderAndOverWater on that axis's two opposing lists. On each axis the face the local velocity
 * points into becomes XDrag, YDrag or ZDrag, and the per-axis sums of both faces feed the friction
 * totals of the other two axes. The string methods format these stored results.
 */
using System;
using System.Collections.Generic;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
using SeltaVel.Core.SeaSurface;
using SeltaVel.Core.Types;
using SeltaVel.Core.UniverseRepresentation;
using UnityEngine;
using SeltaVel.Core.Geometry;

namespace SeltaVel.Common.Drag
{
    public class SkinCalcs
    {
        /// <summary>
        /// Names which axis DoADragCalc refreshes next; its int value is stepped modulo 3, so X, Y
        /// and Z follow one another in that order.
        /// </summary>
        private enum DragCalcStage { X, Y, Z};

        /// <summary>
        /// DoADragCalc holds this for its whole update; because the object is public, other code
        /// can lock it too so that it does not read the results partway through an update.
        /// </summary>
        readonly public object LOCK = new object();

        /// <summary>
        /// Starts at Z, so the first call refreshes the front/back pair and then moves on to X.
        /// </summary>
        private DragCalcStage _dragCalcStage = DragCalcStage.Z;

        //Overall drag calcs
        private List<DragBlock> _frontFacingBlocks = new List<DragBlock>();
        private List<DragBlock> _backFacingBlocks = new List<DragBlock>();
        private List<DragBlock> _leftFacingBlocks = new List<DragBlock>();
        private List<DragBlock> _rightFacingBlocks = new List<DragBlock>();
        private List<DragBlock> _upFacingBlocks = new List<DragBlock>();
        private List<DragBlock> _downFacingBlocks = new List<DragBlock>();

        //Temporary storage used to sum over and under water terms
        private UnderOver _zPos = new UnderOver();
        /// <summary>
        /// The Pos fields hold the last result for each axis's positive-facing list and the Neg
        /// fields hold the opposing list. An axis that is not refreshed on a call keeps its older
        /// result, and that result is still summed into the friction totals.
        /// </summary>
        private UnderOver _yPos = new UnderOver();
        private UnderOver _xPos = new UnderOver();
        private UnderOver _zNeg = new UnderOver();
        private UnderOver _yNeg = new UnderOver();
        private UnderOver _xNeg = new UnderOver();

        /// <summary>
        /// Each Drag property is the very object held in _xPos/_xNeg (or the Y or Z pair) for the
        /// face the velocity points into. It is replaced by a new object whenever its axis is
        /// refreshed, so a reference taken earlier keeps showing the old values.
        /// </summary>
        public UnderOver ZDrag { get; private set; } = new UnderOver();
        public UnderOver YDrag { get; private set; } = new UnderOver();
        public UnderOver XDrag { get; private set; } = new UnderOver();
        /// <summary>
        /// Friction objects are created once and overwritten in place by Combine on every call, so
        /// a held reference sees updates. Only their ten area and moment terms change; their
        /// centre-of-drag fields stay at the zero defaults.
        /// </summary>
        public UnderOver ZFriction { get; private set; } = new UnderOver();
        public UnderOver YFriction { get; private set; } = new UnderOver();
        public UnderOver XFriction { get; private set; } = new UnderOver();
       
        //Temporary Storage for the summed drag terms
        private UnderOver _tempCombX = new UnderOver();
        /// <summary>
        /// Per-axis sums of both opposing faces, rebuilt on every call before the friction totals
        /// are formed from them.
        /// </summary>
        private UnderOver _tempCombY = new UnderOver();
        private UnderOver _tempCombZ = new UnderOver();

        /// <summary>
        /// Keeps the given list references without copying, so later changes to those lists show up
        /// in the next calculation. The counts of the right, up and forwards lists also decide the
        /// high-speed refresh in DoADragCalc.
        /// </summary>
        public void SetLists(List<DragBlock> up, List<DragBlock> down, List<DragBlock> left, List<DragBlock> right, List<DragBlock> forwards, List<DragBlock>backwards)
        {
           _upFacingBlocks = up;
            _downFacingBlocks = down;
            _leftFacingBlocks = left;
            _rightFacingBlocks = right;
            _frontFacingBlocks = forwards;
            _backFacingBlocks = backwards;
        }

        public void DoADragCalc(ILocalWaterLevelFinder wlArray, IThreadedGameObject gameObject, Vector3 localVelocityVector, float waterDrag, float airDrag)
        {
            lock (LOCK)
            {
                // Built once per call from the object's position and rotation, and used for every
                // block to turn its local position into an altitude.
                PositionGlobaliser globaliser = new PositionGlobaliser(gameObject.SafePosition, gameObject.SafeRotation);

                // When local speed exceeds 30, any axis whose list has fewer than 100 blocks is
                // refreshed on every call instead of every third call. For example, at speed 35
                // with 80 right-facing blocks, the X pair is recomputed even while the stage is Y.
                bool heavyTraffic = localVelocityVector.magnitude > 30;

                //One axis is calculated per call; small lists are recalculated every call when moving fast.
                if (_dragCalcStage == DragCalcStage.X || (_rightFacingBlocks.Count < 100 & heavyTraffic))
                {
                    LeftRightDragCalc(wlArray, globaliser, localVelocityVector, waterDrag, airDrag);
                }
                if (_dragCalcStage == DragCalcStage.Y || (_upFacingBlocks.Count < 100 & heavyTraffic))
                {
                    UpDownDragCalc(wlArray, globaliser, localVelocityVector, waterDrag, airDrag);
                }
                if (_dragCalcStage == DragCalcStage.Z || (_frontFacingBlocks.Count < 100 & heavyTraffic))
                {
                    FrontBackDragCalc(wlArray, globaliser, localVelocityVector, waterDrag, airDrag);
                }
                // The stage advances after the checks above, so each call uses the stage left by
                // the previous call; Z (2) wraps around to X (0).
                _dragCalcStage = (DragCalcStage)(((int)_dragCalcStage + 1) % 3);

                // Adds each axis's two opposing faces together, so the friction totals below
                // include the whole surface on that axis.
                _tempCombX.Combine(_xPos, _xNeg);
                _tempCombY.Combine(_yPos, _yNeg);
                _tempCombZ.Combine(_zPos, _zNeg);

                // Each axis's friction total is the sum of the faces on the other two axes: Z
                // takes X and Y, Y takes X and Z, and X takes Y and Z.
                ZFriction.Combine(_tempCombX, _tempCombY);
                YFriction.Combine(_tempCombX, _tempCombZ);
                XFriction.Combine(_tempCombY, _tempCombZ);
            } 
        }

        /// <summary>
        /// Refreshes both X-facing results. A velocity.x of exactly zero counts as positive, so
        /// XDrag then takes the right-facing result.
        /// </summary>
        private void LeftRightDragCalc(ILocalWaterLevelFinder wlArray, PositionGlobaliser globaliser, Vector3 localVelocityVector, float waterDrag, float airDrag)
        {
            _xPos = UnderAndOverWater(_rightFacingBlocks, wlArray, globaliser, waterDrag, airDrag);
            _xNeg = UnderAndOverWater(_leftFacingBlocks, wlArray, globaliser, waterDrag, airDrag);

            XDrag = localVelocityVector.x >= 0 ? _xPos : _xNeg; 
        }

        /// <summary>
        /// Same pattern for the front/back pair; a zero z velocity selects the front-facing result.
        /// </summary>
        private void FrontBackDragCalc(ILocalWaterLevelFinder wlArray, PositionGlobaliser globaliser, Vector3 localVelocityVector, float waterDrag, float airDrag)
        {
            _zPos = UnderAndOverWater(_frontFacingBlocks, wlArray, globaliser, waterDrag, airDrag);
            _zNeg = UnderAndOverWater(_backFacingBlocks, wlArray, globaliser, waterDrag, airDrag);

            ZDrag = localVelocityVector.z >= 0 ? _zPos : _zNeg;
        }

        /// <summary>
        /// Same pattern for the up/down pair; a zero y velocity selects the up-facing result.
        /// </summary>
        private void UpDownDragCalc(ILocalWaterLevelFinder wlArray, PositionGlobaliser globaliser, Vector3 localVelocityVector, float waterDrag, float airDrag)
        {
            _yPos = UnderAndOverWater(_upFacingBlocks, wlArray, globaliser, waterDrag, airDrag);
            _yNeg = UnderAndOverWater(_downFacingBlocks, wlArray, globaliser, waterDrag, airDrag);

            YDrag = localVelocityVector.y >= 0 ? _yPos : _yNeg;

        }

        /// <summary>
        /// Sums one facing list into an UnderOver: drag-factored and plain areas split into
        /// under-water and above-water parts, pitch/roll/yaw distance sums, and two weighted
        /// average positions. Blocks with a DragFactor of zero or less are skipped on every path,
        /// and an empty list gives all zeros with zero positions.
        /// </summary>
        private UnderOver UnderAndOverWater(IReadOnlyList<DragBlock> list, ILocalWaterLevelFinder wlArray, PositionGlobaliser globaliser, float WaterDrag, float AirDrag)
        {
            int count = list.Count;
            Vector3 totalLocalPosition = Vector3.zero;
            float totalLocalPositionMultiplier = 0;
            Vector3 totalLocalPositionNoDragFactor = Vector3.zero;
            float totalLocalPositionMultiplierNoDragFactor = 0;

            // When the water-level finder reports that the body cannot be in water, every counted
            // block is treated as fully in air, and no water level or altitude is looked up.
            if (!wlArray.IsPossiblyInWater)
            {
                // completely above water
                float aboveAreaDragFactored = 0;
                float aboveWaterAreaFull = 0;

                float aboveWaterAreaFullPitchAdjusted = 0f;
                float aboveWaterAreaFullRollAdjusted = 0f;
                float aboveWaterAreaFullYawAdjusted = 0f;
                for (int h = 0; h < list.Count; h++)
                {
                    DragBlock block = list[h];
                    if (block.DragFactor > 0f)
                    {
                        aboveAreaDragFactored += block.DragFactor;

                        aboveWaterAreaFull += 1f;

                        aboveWaterAreaFullPitchAdjusted += block.PitchDist;
                        aboveWaterAreaFullRollAdjusted += block.RollDist;
                        aboveWaterAreaFullYawAdjusted += block.YawDist;

                        // On this path the centre of drag is weighted by DragFactor alone; AirDrag
                        // is not applied.
                        totalLocalPosition = totalLocalPosition + ((Vector3)block.LP) * block.DragFactor;
                        totalLocalPositionMultiplier = totalLocalPositionMultiplier + block.DragFactor;

                        totalLocalPositionNoDragFactor = totalLocalPositionNoDragFactor + ((Vector3)block.LP);
                        totalLocalPositionMultiplierNoDragFactor++;
                    }
                }
                // Avoids dividing by zero when no block had a positive DragFactor; the position
                // then stays at zero.
                if (totalLocalPositionMultiplier > 0)
                {
                    totalLocalPosition = totalLocalPosition / totalLocalPositionMultiplier;
                }
                if (totalLocalPositionMultiplierNoDragFactor > 0)
                {
                    totalLocalPositionNoDragFactor = totalLocalPositionNoDragFactor / totalLocalPositionMultiplierNoDragFactor;
                }
                // The under-water slots are passed as zero, and the pitch, roll and yaw sums go
                // into the constructor's above-water parameters.
                return new UnderOver(0f, aboveAreaDragFactored, 0f, aboveWaterAreaFull, aboveWaterAreaFullPitchAdjusted, 0f, aboveWaterAreaFullRollAdjusted, 0f, aboveWaterAreaFullYawAdjusted, 0f, totalLocalPosition, totalLocalPositionNoDragFactor, totalLocalPositionMultiplier, totalLocalPositionMultiplierNoDragFactor);
            }
            else  //above and below water
            {
                float underAreaDragFactored = 0f;
                float aboveAreaDragFactored = 0f;

                float underWaterAreaFull = 0f;
                float aboveWaterAreaFull = 0f;

                float pitch = 0f;
                float roll = 0f;
                float yaw = 0f;
                float underWaterAreaFullPitchAdjusted = 0f;
                float underWaterAreaFullRollAdjusted = 0f;
                float underWaterAreaFullYawAdjusted = 0f;
                // Lists under 600 blocks are walked in full with fractional submersion; larger
                // lists are sampled, with an in-or-out test for each sampled block.
                if (list.Count < 600)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        DragBlock block = list[i];
                        if (block.DragFactor > 0f)
                        {
                            Vector3i blockPosition = block.LP;
                            // The block is treated as one unit tall, centred on its position. With
                            // water level 10.2 and altitude 10.0 the share is 0.7, so 0.7 counts
                            // as water and 0.3 as air. A block 0.5 or more below the surface
                            // clamps to 1; one 0.5 or more above clamps to 0.
                            float underWaterShare = wlArray.GetWaterLevel(blockPosition) - globaliser.GetAltitude((Vector3)blockPosition) + 0.5f;
                            underWaterShare = Mathf.Clamp01(underWaterShare);
                            if (underWaterShare > 0f)
                            {
                                // Position weights include WaterDrag here and AirDrag below, so
                                // the centre of drag leans toward the part of the body in the
                                // medium with the larger coefficient.
                                totalLocalPosition = totalLocalPosition + ((Vector3)blockPosition) * underWaterShare * block.DragFactor * WaterDrag;
                                totalLocalPositionMultiplier = totalLocalPositionMultiplier + underWaterShare * block.DragFactor * WaterDrag;

                                totalLocalPositionNoDragFactor = totalLocalPositionNoDragFactor + ((Vector3)blockPosition) * underWaterShare * WaterDrag;
                                totalLocalPositionMultiplierNoDragFactor = totalLocalPositionMultiplierNoDragFactor + (underWaterShare * WaterDrag);

                                underAreaDragFactored += underWaterShare * block.DragFactor;
                                underWaterAreaFull += underWaterShare;
                                roll += underWaterShare * block.RollDist;
                                yaw += underWaterShare * block.YawDist;
                                pitch += underWaterShare * block.PitchDist;
                            }
                            float aboveWaterShare = 1f - underWaterShare;
                            if (aboveWaterShare > 0f)
                            {
                                totalLocalPosition = totalLocalPosition + ((Vector3)blockPosition) * aboveWaterShare * block.DragFactor * AirDrag;
                                totalLocalPositionMultiplier = totalLocalPositionMultiplier + aboveWaterShare * block.DragFactor * AirDrag;
                                totalLocalPositionNoDragFactor = totalLocalPositionNoDragFactor + ((Vector3)blockPosition) * aboveWaterShare * AirDrag;
                                totalLocalPositionMultiplierNoDragFactor = totalLocalPositionMultiplierNoDragFactor + (aboveWaterShare * AirDrag);

                                aboveAreaDragFactored += aboveWaterShare * block.DragFactor;
                                aboveWaterAreaFull += aboveWaterShare;

                                // These three sums accumulate the above-water share and are passed
                                // as the above-water pitch, roll and yaw terms, while pitch, roll
                                // and yaw hold the under-water part.
                                underWaterAreaFullRollAdjusted += aboveWaterShare * block.RollDist;
                                underWaterAreaFullYawAdjusted += aboveWaterShare * block.YawDist;
                                underWaterAreaFullPitchAdjusted += aboveWaterShare * block.PitchDist;
                            }
                        }
                    }
                }
                else
                {
                    // The sampler is built from the block count and 100. step.While moves
                    // sampleIndex to each index to visit, and its Step factor later scales the
                    // sums up to stand for the whole list.
                    ISampling step = StepAndOffset.Generate(count, 100);
                    int sampleIndex = 0;
                    while (step.While(ref sampleIndex))
                    {
                        DragBlock block = list[sampleIndex];
                        if (block.DragFactor > 0f)
                        {
                            Vector3i lp = block.LP;
                            // A sampled block is counted wholly in water or wholly in air; a block
                            // exactly at the water level counts as air.
                            if (globaliser.GetAltitude((Vector3)lp) < wlArray.GetWaterLevel(lp))
                            {
                                totalLocalPosition = totalLocalPosition + ((Vector3)lp) * block.DragFactor * WaterDrag;

                                totalLocalPositionMultiplier = totalLocalPositionMultiplier + block.DragFactor * WaterDrag;
                                totalLocalPositionNoDragFactor = totalLocalPositionNoDragFactor + ((Vector3)lp) * WaterDrag;
                                totalLocalPositionMultiplierNoDragFactor = totalLocalPositionMultiplierNoDragFactor + WaterDrag;

                                underAreaDragFactored += block.DragFactor;
                                underWaterAreaFull += 1;

                                roll += block.RollDist;
                                yaw += block.YawDist;
                                pitch += block.PitchDist;
                            }
                            else
                            {
                                totalLocalPosition = totalLocalPosition + ((Vector3)lp) * block.DragFactor * AirDrag;
                                totalLocalPositionMultiplier = totalLocalPositionMultiplier + block.DragFactor * AirDrag;

                                totalLocalPositionNoDragFactor = totalLocalPositionNoDragFactor + ((Vector3)lp) * AirDrag;
                                totalLocalPositionMultiplierNoDragFactor = totalLocalPositionMultiplierNoDragFactor + AirDrag;

                                aboveAreaDragFactored += block.DragFactor;
                                aboveWaterAreaFull++;


                                underWaterAreaFullRollAdjusted += block.RollDist;
                                underWaterAreaFullYawAdjusted += block.YawDist;
                                underWaterAreaFullPitchAdjusted += block.PitchDist;
                            }
                        }
                    }

                    // Scaling by Step makes the sampled sums stand for the whole list: 40 sampled
                    // submerged blocks with Step 7 give UnderFull 280. The averaged positions need
                    // no scaling because numerator and divisor come from the same samples; the
                    // returned weight totals stay as sample sums.
                    underAreaDragFactored *= step.Step;
                    aboveAreaDragFactored *= step.Step;

                    aboveWaterAreaFull *= step.Step;
                    underWaterAreaFull *= step.Step;

                    yaw *= step.Step;
                    roll *= step.Step;
                    pitch *= step.Step;

                    underWaterAreaFullRollAdjusted *= step.Step;
                    underWaterAreaFullYawAdjusted *= step.Step;
                    underWaterAreaFullPitchAdjusted *= step.Step;
                }
                // A zero total weight (no counted blocks, or zero drag coefficients) leaves the
                // position at zero instead of dividing.
                if (totalLocalPositionMultiplier > 0)
                {
                    totalLocalPosition = totalLocalPosition / totalLocalPositionMultiplier;
                }
                if (totalLocalPositionMultiplierNoDragFactor > 0)
                {
                    totalLocalPositionNoDragFactor = totalLocalPositionNoDragFactor / totalLocalPositionMultiplierNoDragFactor;
                }
                return new UnderOver(underAreaDragFactored, aboveAreaDragFactored, underWaterAreaFull, aboveWaterAreaFull, underWaterAreaFullPitchAdjusted, pitch, underWaterAreaFullRollAdjusted, roll, underWaterAreaFullYawAdjusted, yaw, totalLocalPosition, totalLocalPositionNoDragFactor, totalLocalPositionMultiplier, totalLocalPositionMultiplierNoDragFactor);
            }
        }

        /// <summary>
        /// Reports only the front-facing result (_zPos), multiplying its drag-factored areas by the
        /// coefficients. With friction it also adds ZFriction's plain under-water and above-water
        /// areas multiplied by the friction coefficients.
        /// </summary>
        public string GetDragString(Vector3i dirVector, float WaterDrag, float AirDrag, float WaterFrictionDrag, float AirFrictionDrag, bool withFriction = false)
        {
            if (!withFriction)
            {
                return (("Water " + Rounding.R2(this._zPos.Under * WaterDrag)) + ", Air " + Rounding.R2(this._zPos.Over * AirDrag));
            }
            return ("(Cross Section>) Water " + Rounding.R2((_zPos.Under * WaterDrag)) + ", Air " + Rounding.R2((_zPos.Over * AirDrag))
                + "\t(Length Friction>) Water " + Rounding.R2((ZFriction.UnderFull * WaterFrictionDrag)) + ", Air " + Rounding.R2((ZFriction.OverFull * AirFrictionDrag)) + ")");
        }

       /// <summary>
       /// Roll uses ZFriction, pitch uses XFriction and yaw uses YFriction. Each adds the
       /// above-water moment sum times the air coefficient to the under-water sum times the water
       /// coefficient, then multiplies the total by the compensation factor.
       /// </summary>
       public string GetAngularDragString(float AirDragAngular, float WaterDragAngular, float AngularDragMomentCalculationCompensation)
        {
            return "(Roll>)" + Rounding.R0(((ZFriction.OverRollAdjusted * AirDragAngular) + ZFriction.UnderRollAdjusted * WaterDragAngular) * AngularDragMomentCalculationCompensation) + "(Pitch>)" + Rounding.R0(((XFriction.OverPitchAdjusted * AirDragAngular) + XFriction.UnderPitchAdjusted * WaterDragAngular) * AngularDragMomentCalculationCompensation) + "(Yaw>)" + Rounding.R0(((YFriction.OverYawAdjusted * AirDragAngular) + YFriction.UnderYawAdjusted * WaterDragAngular) * AngularDragMomentCalculationCompensation);
        }
    }
}
