/*
 * Receives the local integer position of an element that changed.
 */
using SeltaVel.Core.Types;

namespace SeltaVel.Common.Drag
{
	public interface ISkinCallback
	{
		void ElementChanged(Vector3i localPosition);
	}
}
