/*
 * Reports positions by index, updating a count by ref, and whether a big collider is used.
 */
using SeltaVel.Core.Types;

namespace SeltaVel.Common.Colliders
{
	public interface INeedsCollider
	{
		Vector3i GetPosition(int i, ref int count);

		bool UsesABigCollider { get; }
	}
}
