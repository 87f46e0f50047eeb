/*
 * Plain settable data for one moving block: its renderable, the line it turns about, its motion
 * source, its material, and the axis it is registered to.
 */
using SeltaVel.Constructs.Blocks.Parts;
using SeltaVel.Core.Returns;
using SeltaVel.Core.Types;
using UnityEngine;

namespace SeltaVel.Common.MovingParts.Axes.Parts
{
    public class MovingPart : IMovingPart
    {
        public IRenderableInChunk Renderable {get; set; }

        public Vector3i PositionWhichAxisRunsThrough { get; set; }
        public Vector3i AxisOfRotation { get; set; }

        public IFloatReturn Speed { get; set; }
        public IFloatReturn Angle { get; set; }

        public MovingPartReference Reference { get; set; }

        public int MaterialRuntimeId { get; set; }

        /// <summary>
        /// This only updates the id. On the next RunUpdate the axis sees the mismatch, and the part
        /// is re-registered onto an axis for the new material.
        /// </summary>
        public void MaterialChanged(int newMaterial)
        {
            MaterialRuntimeId = newMaterial;
        }

        /// <summary>
        /// MovingPartAxis.AddMovingPart sets this and UnregisterMovingPart clears it, so a non-null
        /// value means the part is registered.
        /// </summary>
        public MovingPartAxis Axis { get; set; }
    }
}
