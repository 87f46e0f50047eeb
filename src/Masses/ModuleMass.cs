/*
 * Keeps a construct's total mass and local centre of mass. Initialise stores the block source and
 * transformer, then does a full pass over the living blocks. After that, BlockAdded and BlockLost
 * adjust the stored mass-weighted sum by one block instead of rescanning. Each result replaces
 * MassLcom as a new object. Readers scale the mass by a configured factor or map the centre to
 * world space through the transformer, so Initialise must come before any of them.
 */
using System.Collections.Generic;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Units;
using SeltaVel.Core.UniverseRepresentation;
using SeltaVel.PlayerProfiles;
using UnityEngine;

namespace SeltaVel.Common.Masses
{
    [System.Serializable]
    public class ModuleMass : IModuleMass
    {
        IThreadedGameObject _threadSafeTransformer;
        IEnumerable<IHasMass> _blockList;
        GameConfigAttribute _massModifier;
        public Vector3 LCOM => MassLcom.LCOMRounded;

        /// <summary>
        /// Raw summed mass times the configured mass factor; the incremental updates work from the
        /// stored raw figure, not this one.
        /// </summary>
        public Mass TotalMass => MassLcom.RawTotalMass * _massModifier.Value;

        public Vector3 TransformToGcom(Vector3 lcom)
        {
            return _threadSafeTransformer.SafeLocalToGlobal(lcom);
        }


        public Vector3 GCOM => _threadSafeTransformer.SafeLocalToGlobal(LCOM);

        public MassLCOM MassLcom { get; private set; } = new MassLCOM(Mass.Zero, Vector3.zero);

        public void CleanUp()
        {
            _massModifier = null;
            _blockList = null;
            _threadSafeTransformer = null;
        }

        public ModuleMass()
        {
            _massModifier = ConfigurableConstantsNow.Instance.FinalConstants.GetAttribute<MassFactorAttribute>();
        }

        public void Initialise(IEnumerable<IHasMass> blockList, IThreadedGameObject iSafe)
        {
            _blockList = blockList;
            _threadSafeTransformer = iSafe;
            CalculateMass();
        }

        void SetNewMassLCOM(Mass totalMass, Vector3 lcom)
        {
            MassLcom = new MassLCOM(totalMass, lcom);
        }

        void CalculateMass()
        {
            Vector3 tempLCOM = Vector3.zero;
            // Starts just above zero, so an empty or all-dead list yields 0.0001 kg rather than
            // zero and takes the zero-LCOM branch below.
            Mass totalMass = new Mass(0.0001f, MassUnit.Kilograms);

            foreach (IHasMass plugable in _blockList)
            {
                if (plugable.IsAlive)
                {
                    Mass totalMassOfBlock = plugable.GetTotalMassOfParts();
                    Vector3 localPosition = plugable.CalculateLocalPosition();
                    tempLCOM += localPosition * (float)totalMassOfBlock.Kg;
                    totalMass += totalMassOfBlock;

                    // Logs any block farther than 1500 (the square root of 2250000) from the local
                    // origin once the running total passes 0.01 kg; the block is still counted.
                    if (totalMass.Kg > 0.01 && localPosition.sqrMagnitude > 2250000)
                    {
                        AdvLogger.LogError("Suspicious block in 'ModuleMass.CalculateMass()', block coordinates " + localPosition.ToString() + ", mass=" + totalMassOfBlock.Kg.ToString(), LogOptions.ThrottleLogging | LogOptions.LogToFileConcise);
                    }
                }
            }

            if (totalMass.Kg > 0.01)
            {
                tempLCOM /= (float)totalMass.Kg;
            }
            else
            {
                tempLCOM = Vector3.zero;
            }

            if (totalMass.Kg > 0.01 && tempLCOM.sqrMagnitude > 2250000)
            {
                AdvLogger.LogError($"Suspicious lcom in 'ModuleMass.CalculateMass()' {tempLCOM}, mass={totalMass.Kg}", LogOptions.ThrottleLogging | LogOptions.LogToFileConcise);
            }

            SetNewMassLCOM(totalMass, tempLCOM);
        }

        public void BlockLost(IHasMass block, Mass mass)
        {
            Vector3 localPosition = block.CalculateLocalPosition();
            MassLCOM current = MassLcom;
            Mass totalMass = current.RawTotalMass;
            // Removes the block's share from the weighted sum. With LCOM (2,0,0) at 15 kg and a 5
            // kg block at (4,0,0), this gives 30 - 20 = 10 along x, and dividing by the remaining
            // 10 kg gives (1,0,0).
            Vector3 tempLCOM = current.LCOMUnrounded * (float)totalMass.Kg - localPosition * (float)mass.Kg;

            totalMass -= mass;

            if (totalMass.Kg > 0.01)
            {
                tempLCOM /= (float)totalMass.Kg;
            }
            else
            {
                // Instead of dividing by a near-zero mass, this rescans the whole list of living
                // blocks.
                CalculateMass();

                return;
            }

            if (totalMass.Kg > 0.01 && tempLCOM.sqrMagnitude > 2250000)
            {
                AdvLogger.LogError($"Suspicious lcom in 'ModuleMass.BlockLost()' {tempLCOM}, mass={totalMass.Kg}\nBlock coordinates: {localPosition}, mass={mass.Kg}", LogOptions.ThrottleLogging | LogOptions.LogToFileConcise);
            }

            SetNewMassLCOM(totalMass, tempLCOM);
        }

        public void BlockAdded(IHasMass block, Mass mass)
        {
            Vector3 localPosition = block.CalculateLocalPosition();
            MassLCOM current = MassLcom;
            Mass totalMass = current.RawTotalMass;
            // Adding 5 kg at (4,0,0) to 10 kg centred at (1,0,0) gives 10 + 20 = 30 along x over
            // 15 kg, so the new LCOM is (2,0,0).
            Vector3 tempLCOM = current.LCOMUnrounded * (float)totalMass.Kg + localPosition * (float)mass.Kg;

            totalMass += mass;

            if (totalMass.Kg > 0.01)
            {
                tempLCOM /= (float)totalMass.Kg;
            }
            else
            {
                tempLCOM = Vector3.zero;
            }

            if (totalMass.Kg > 0.01 && tempLCOM.sqrMagnitude > 2250000)
            {
                AdvLogger.LogError($"Suspicious lcom in 'ModuleMass.BlockAdded()' {tempLCOM}, mass={totalMass.Kg}\nBlock coordinates: {localPosition}, mass={mass.Kg}", LogOptions.ThrottleLogging | LogOptions.LogToFileConcise);
            }

            SetNewMassLCOM(totalMass, tempLCOM);
        }

        public void SetMassToZero()
        {
            // Keeps the unrounded centre but sets zero mass, so the next BlockAdded weights that
            // centre by zero and the result becomes the added block's position.
            SetNewMassLCOM(Mass.Zero, MassLcom.LCOMUnrounded);
        }
    }
}
