/*
 * Selects Speed or Angle, matching the two IFloatReturn getters on IMovingPart.
 */
namespace SeltaVel.Common.MovingParts.Axes
{
    public enum MovingPartReference
    {
        Speed,
        Angle
    }
}
