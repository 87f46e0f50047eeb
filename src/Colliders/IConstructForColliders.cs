/*
 * Converts a global point into construct-local space.
 */
using UnityEngine;

namespace SeltaVel.Common.Colliders
{
	public interface IConstructForColliders
	{
		Vector3 SafeGlobalToLocal(Vector3 point);
	}
}
