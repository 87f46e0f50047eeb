/*
 * Groups a construct's moving parts into axes, one for each shared rotation line, material and
 * motion value, and drives their rendering each update. RegisterMovingPart collapses a part's
 * pivot onto its rotation line, then reuses a matching MovingPartAxis or creates one with a fresh
 * chunk mesh. UnregisterMovingPart detaches a part and destroys its axis once the axis is empty.
 * RunUpdate first re-registers parts whose settings have drifted from their axis. It then renders
 * every axis when the main view is observed or a second camera is valid. All of these share the
 * _axes list, which internal clean-up empties.
 */
using System.Collections.Generic;
using System.Linq;
using SeltaVel.Common.ChunkCreators.Chunks;
using SeltaVel.Common.Modules;
using SeltaVel.Common.MovingParts.Axes;
using SeltaVel.Common.MovingParts.Axes.Parts;
using SeltaVel.Constructs.Blocks.Parts;
using SeltaVel.Core.Constants;
using SeltaVel.Core.Enumerations;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Returns;
using SeltaVel.Core.Timing;
using SeltaVel.Core.Types;
using SeltaVel.Modding;
using UnityEngine;

namespace SeltaVel.Common.MovingParts
{
    [ConstructModule(typeof(IMovingParts), typeof(IMovingPartsRestricted))]
    public abstract class AllConstructMovingPartsCommon<TConstruct, TBlock, TPart> : AbstractAllConstructModule<TConstruct,TBlock, TPart>,  IMovingParts
        where TConstruct: IRequiredToRender
    {
        protected AllConstructMovingPartsCommon(TConstruct c) : base(c)
        {
        }

        /// <summary>
        /// Every axis in this list holds at least one part. RegisterMovingPart hands a new axis a
        /// part as soon as it creates it, and UnregisterMovingPart removes an axis when its last
        /// part leaves. This matters because MovingPartAxis reads its speed, angle and reference
        /// from its first part.
        /// </summary>
        private readonly List<MovingPartAxis> _axes = new List<MovingPartAxis>();

        protected override void CleanUp(CleanUpPhase phase)
        {
            // Only the internal phase destroys the axes' chunk meshes and empties the list; other
            // phases leave both alone.
            if (phase == CleanUpPhase.Internal)
            {
                foreach (var c in _axes)
                {
                    c.AxisDestroyed();
                }

                _axes.Clear();
            }
        }

        /// <summary>
        /// RunUpdate clears and reuses this scratch list each call. It is kept apart from _axes
        /// because re-registering can remove axes while these parts are walked.
        /// </summary>
        private List<IMovingPart> _incorrectParts = new List<IMovingPart>();

        private bool _active = true;

        protected void RunUpdate(bool isShrinked, ISectorTimeStep dt)
        {
            _incorrectParts.Clear();

            foreach (var axis in _axes)
            {
                axis.AddIncorrectPartsToList(_incorrectParts);
            }

            foreach (var part in _incorrectParts)
            {
                // Unregistering and then registering moves a part to an axis that matches its
                // current speed, angle, reference and material, creating one if needed. The old
                // axis is destroyed if this leaves it empty.
                UnregisterMovingPart(part);
                RegisterMovingPart(part);
            }

            // The hidden state turns off only the main camera; a valid second camera is still
            // rendered.
            bool renderMainCam = _active,
                renderSecondaryCam = Get.SecondCamData.IsValid;
            
            if (renderMainCam || renderSecondaryCam)
            {
                foreach (var movingPartAxis in _axes)
                {
                    movingPartAxis.Render(isShrinked, dt, renderMainCam, renderSecondaryCam);
                }
            }
        }

        /// <summary>
        /// Called once for each new axis, with the material id of the part that founded it.
        /// </summary>
        protected abstract ChunkMesh CreateChunkMesh(int materialRunTimeId);
        
        public override void ObservationStateChanged(ObservationState newState)
        {
            if (newState == ObservationState.Hidden)
            {
                _active = false;
            }
            else
            {
                _active = true;
            }
        }

        public void UnregisterMovingPart(IMovingPart identifier)
        {
            if (identifier != null)
            {
                var movingPartAxis = identifier.Axis;
                if (movingPartAxis != null)
                {
                    movingPartAxis.RemoveMovingPart(identifier);

                    // Dropping an empty axis keeps its properties, which read the first part, from
                    // ever being read on an empty list.
                    if (movingPartAxis.MovingParts.Count == 0)
                    {
                        movingPartAxis.AxisDestroyed();
                        _axes.Remove(movingPartAxis);
                    }

                    // Clearing Axis lets RegisterMovingPart accept this part again, since it
                    // refuses any part whose Axis is set.
                    identifier.Axis = null;
                }
                else
                {
                    AdvLogger.LogWarning(
                        "The axis logged on the moving part was null, so we cannot remove ourselves from it");
                }
            }
            else
            {
                AdvLogger.LogWarning("The identifier was null, so we cannot do anything with it");
            }
        }

        /// <summary>
        /// A change that is neither available nor lost does nothing.
        /// </summary>
        public void RegUnRegPart(IMovingPart movingPart, IBlockStateChange change)
        {
            if (change.IsAvailableToConstruct)
            {
                RegisterMovingPart(movingPart);
            }
            else if (change.IsLostToConstructOrConstructLost)
            {
                UnregisterMovingPart(movingPart);
            }
        }

        public void RegisterMovingPart(IMovingPart part)
        {
            if (part == null)
            {
                AdvLogger.LogError("Part is null so cannot be registered");
            }
            else if (part.Axis != null)
            {
                AdvLogger.LogError("Part already registered somewhere");
            }
            else if (part.AxisOfRotation == Vector3i.zero)
            {
                AdvLogger.LogError("The axis is 0");
            }
            else
            {
                // Zeroing each component where the rotation axis is non-zero gives one key to
                // every pivot on the same line. For example, pivot (3,5,7) with axis (0,1,0) gives
                // the key (3,0,7).
                Vector3i loc = part.PositionWhichAxisRunsThrough;

                // We need to find the same axis which our part we're registering belongs to
                for (int i = 0; i < 3; i++)
                {
                    if (part.AxisOfRotation[i] != 0)
                    {
                        loc[i] = 0;
                    }
                }


                // The first axis wins if it has the same key, direction and material and either an
                // equal angle or speed or no parts yet. Otherwise a new axis is built around this
                // key.
                var axis = _axes.FirstOrDefault(t => t.DoesPartMatch(part, loc, part.AxisOfRotation));

                if (axis == null)
                {
                    axis = new MovingPartAxis(_construct, loc, part.AxisOfRotation, part.MaterialRuntimeId, CreateChunkMesh(part.MaterialRuntimeId));
                    _axes.Add(axis);
                }

                axis.AddMovingPart(part);
            }
        }
    }
}
