/*
 * Holds the parts that spin together about one line of a construct and batches their renderables
 * into one chunk mesh. Each frame it places that mesh in the world with a rotation about the line.
 * The axis takes its speed, angle and reference from its first part, and AddIncorrectPartsToList
 * reports any part that disagrees so the owning module can move it elsewhere. The owning module
 * uses DoesPartMatch to pick an axis, and AxisDestroyed releases the mesh when the axis is
 * dropped.
 */
using System.Collections.Generic;
using SeltaVel.Common.ChunkCreators.Chunks;
using SeltaVel.Common.MovingParts.Axes.Parts;
using SeltaVel.Constructs.Blocks.Parts;
using SeltaVel.Core.Enumerations;
using SeltaVel.Core.Help;
using SeltaVel.Core.Returns;
using SeltaVel.Core.Timing;
using SeltaVel.Core.Types;
using UnityEngine;

namespace SeltaVel.Common.MovingParts.Axes
{
    public class MovingPartAxis
    {
        /// <summary>
        /// This axis owns the mesh: parts add and remove their renderables here, and AxisDestroyed
        /// destroys it.
        /// </summary>
        private readonly ChunkMesh _chunkMesher;

        public int MaterialRuntimeId;

        public Vector3i Origin { get; private set; }
        public Vector3i AxisOfRotation { get; private set; }

        public List<IMovingPart> MovingParts { get; private set; }

        private readonly IRequiredToRender _construct;

        /// <summary>
        /// Speed, Angle and Reference read only the first part, and indexing an empty list throws.
        /// The owning module removes an axis as soon as it empties.
        /// </summary>
        public float Speed
        {
            get { return MovingParts[0].Speed.Float; }
        }

        public float Angle
        {
            get { return MovingParts[0].Angle.Float; }
        }

        public MovingPartReference Reference
        {
            get { return MovingParts[0].Reference; }
        }

        /// <summary>
        /// Places the axis in construct space. It is moved to Origin and turned so its local z
        /// points along AxisOfRotation, with up as the roll hint, so a later rotation about z spins
        /// the mesh about the axis.
        /// </summary>
        private Matrix4x4 _axisLocalMatrix;

        public void AxisDestroyed()
        {
            _chunkMesher.Destroy();
        }

        protected bool _isShrinked = false;

        public MovingPartAxis(IRequiredToRender construct, Vector3i origin, Vector3i axisOfRotation, int materialRuntimeId, ChunkMesh ourChunkMesh)
        {
            _construct = construct;
            MaterialRuntimeId = materialRuntimeId;
            Origin = origin;
            AxisOfRotation = axisOfRotation;
            MovingParts = new List<IMovingPart>();

            _axisLocalMatrix =
                Matrix4x4.TRS((Vector3) Origin, Quaternion.LookRotation((Vector3) axisOfRotation, Vector3.up), Vector3.one);

            _chunkMesher = ourChunkMesh;
        }

        /// <summary>
        /// Accumulated degrees for speed mode. Only Render advances it, and it starts at 0 for each
        /// new axis.
        /// </summary>
        public float RotationAngleWhenInSpeedMode = 0f;

        public void AddMovingPart(IMovingPart part)
        {
            // Setting Axis marks the part as registered, which makes RegisterMovingPart refuse it
            // until Axis is cleared.
            part.Axis = this;
            MovingParts.Add(part);


            _chunkMesher.AddBlock(part.Renderable);
        }

        public void RemoveMovingPart(IMovingPart part)
        {
            // This removes only the mesh and list entries. The caller clears part.Axis and
            // destroys the axis if it is now empty.
            _chunkMesher.RemoveBlock(part.Renderable);
            MovingParts.Remove(part);
        }

        
        public void Render(bool newShrinkState, ISectorTimeStep dt, bool isMainCamRendering, bool isSecondaryCamRendering)
        {
            // We need to work out the global rotation
            var mainTransformMatrix = Matrix4x4.TRS(_construct.MainThreadPosition, _construct.MainThreadRotation, Vector3.one);

            // We should put this into the constructor, but the constructor is sometimes ran off the main thread, so we're running this here instead
            var axisMatrix = mainTransformMatrix.LocalMatrixToGlobalMatrix(_axisLocalMatrix);

            // Angle mode applies the first part's angle as an absolute turn about the axis,
            // recomputed every frame.
            if (Reference == MovingPartReference.Angle)
            {
                // Now we need to add a rotation at the origin
                var angleMatrix = Matrix4x4.Rotate(Quaternion.Euler(0,0, Angle));

                // Combine them both to get the new global matrix
                var globalMatrix = axisMatrix.LocalMatrixToGlobalMatrix(angleMatrix);

                _chunkMesher.LateUpdateRender(globalMatrix, Color.white, isMainCamRendering, isSecondaryCamRendering);
            }
            else if (Reference == MovingPartReference.Speed)
            {
                // Speed mode integrates over time: at speed 90 and a 0.02 s step, the angle grows
                // by 1.8 degrees this frame.
                RotationAngleWhenInSpeedMode += Speed * dt.DeltaTime;

                var angleMatrix = Matrix4x4.Rotate(Quaternion.Euler(0,0, RotationAngleWhenInSpeedMode));
                var globalMatrix = axisMatrix.LocalMatrixToGlobalMatrix(angleMatrix);

                // A reference other than Angle or Speed draws nothing.
                _chunkMesher.LateUpdateRender(globalMatrix, Color.white, isMainCamRendering, isSecondaryCamRendering);
            }
        }

        public bool DoesPartMatch(IMovingPart part, Vector3i origin, Vector3i axisOfRotation)
        {
            // Origin and axis are compared against the collapsed key that RegisterMovingPart
            // builds, not against the part's own pivot.
            if (Origin == origin && AxisOfRotation == axisOfRotation && MaterialRuntimeId == part.MaterialRuntimeId)
            {
                if (MovingParts.Count == 0)
                {
                    // An empty axis accepts any part with the same key and material.
                    return true;
                }

                // Handle the MovingPartReference
                if (part.Reference == Reference)
                {
                    if (part.Reference == MovingPartReference.Angle)
                    {
                        return Angle == part.Angle.Float;
                    }

                    // Any reference other than Angle is compared by speed. The floats are compared
                    // exactly, so a speed of 10.0001 against 10 leads to a separate axis.
                    return Speed == part.Speed.Float;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Compares every part, the first one included, with the first part's values. It appends
        /// each part whose reference, material, or relevant speed or angle differs. The list is not
        /// cleared here, so a caller can gather results across several axes.
        /// </summary>
        public void AddIncorrectPartsToList(List<IMovingPart> incorrectParts)
        {
            if (Reference == MovingPartReference.Speed)
            {
                var speed = Speed;
                
                foreach (var movingPart in MovingParts)
                {
                    if (movingPart.Speed.Float != speed || movingPart.Reference != MovingPartReference.Speed || movingPart.MaterialRuntimeId != MaterialRuntimeId)
                    {
                        incorrectParts.Add(movingPart);
                    }
                }
                
            }
            else
            {
                var angle = Angle;
                foreach (var movingPart in MovingParts)
                {
                    if (movingPart.Angle.Float != angle ||  movingPart.Reference != MovingPartReference.Angle || movingPart.MaterialRuntimeId != MaterialRuntimeId)
                    {
                        incorrectParts.Add(movingPart);
                    }
                }
            }
        }
    }
}
