/*
 * Creates, removes, lists and resets custom input listeners, and runs a key through them.
 */
using System.Collections.Generic;

namespace SeltaVel.Common.Controls.CustomInputs
{
	public interface ICustomInputListenerManager
	{
		/// <summary>
		/// Returns a bool, with the response type and level as out values.
		/// </summary>
		bool RunToKey(string key, out ResponseType type, out float responseLevel);

		void Reset();

		int ListenerCount { get; }

		List<CustomInputListener> Listeners { get; }

		void Remove(CustomInputListener listener);

		CustomInputListener CreateNew();
	}
}
