/*
 * Exposes drag along negative and positive axes and a stopper flag, and recalculates drag through
 * a skin callback.
 */
using UnityEngine;

namespace SeltaVel.Common.Drag
{
	public interface IObjWithSkin
	{
		void RecalculateDragValuesInAllDirections(ISkinCallback callback, bool firstEver);

		Vector3 dragNeg { get; }

		Vector3 dragPos { get; }

		bool dragStopper { get; }
	}
}
