/*
 * Lists the drag models that can be chosen.
 */
namespace SeltaVel.Common.Drag
{
    public enum enumDragModel
    {
        Physx,
        Separable3Axis,
        Simple3Axis
    }
}
