// Stand-in for the engine's coroutine runner: a coroutine is run to its end at once, each yield passing no frame.
using System.Collections;

namespace SeltaVel.Core.Help
{
	public static class CoroutineLaunch
	{
		public static void StartThisCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
		}
	}
}
