/*
 * Requires one conversion from a global direction vector to a local one.
 */
using UnityEngine;

namespace SeltaVel.Common.Overlaps
{
    public interface IOverlapObject
    {
        Vector3 SafeGlobalDirectionToLocalDirection(Vector3 dir);
    }
}
