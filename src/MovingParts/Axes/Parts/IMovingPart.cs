/*
 * Describes a moving part: its chunk renderable, the Vector3i point its axis runs through and its
 * axis of rotation, Speed and Angle sources with a Reference choosing between them, a material
 * runtime id with a change notice, and a settable MovingPartAxis.
 */
using SeltaVel.Constructs.Blocks.Parts;
using SeltaVel.Core.Returns;
using SeltaVel.Core.Types;

namespace SeltaVel.Common.MovingParts.Axes.Parts
{
    public interface IMovingPart
    {
        IRenderableInChunk Renderable
        {
            get;
        }

        Vector3i PositionWhichAxisRunsThrough
        {
            get;
        }

        Vector3i AxisOfRotation
        {
            get;
        }

        IFloatReturn Speed
        {
            get;
        }

        IFloatReturn Angle
        {
            get;
        }

        MovingPartReference Reference
        {
            get;
        }

        int MaterialRuntimeId
        {
            get;
        }

        MovingPartAxis Axis
        {
            get;
            set;
        }

        void MaterialChanged(int newMaterial);
    }
}
