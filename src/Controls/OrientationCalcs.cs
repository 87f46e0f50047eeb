/*
 * Maps an axis-aligned forward vector to one of six orientations. Unity's Vector3 equality
 * tolerates tiny float error, but diagonal, zero or non-unit vectors fall through, are logged and
 * yield Orientations.Error.
 */
using SeltaVel.Core.Logger;
using UnityEngine;

namespace SeltaVel.Common.Controls
{
    public static class OrientationCalcs
    {
        public static Orientations DetermineBlockOrientation(Vector3 objectForwardAxis)
        {
            if (objectForwardAxis == Vector3.forward)
            {
                return Orientations.Forwards;
            }

            if (objectForwardAxis == -Vector3.forward)
            {
                return Orientations.Backwards;
            }

            if (objectForwardAxis == (Vector3.right))
            {
                return Orientations.Right;
            }

            if (objectForwardAxis == (Vector3.left))
            {
                return Orientations.Left;
            }

            if (objectForwardAxis == (Vector3.up))
            {
                return Orientations.Up;
            }

            if (objectForwardAxis == (Vector3.down))
            {
                return Orientations.Down;
            }

            // Callers get Error rather than an exception, so they must handle that value.
            AdvLogger.Log(LogPriority.Important,
                $"Block orientation error for {objectForwardAxis}");
            return Orientations.Error;
        }
    }
}
