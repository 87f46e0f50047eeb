using System;
using System.Collections.Generic;

namespace SeltaVel.Core
{
	/// <summary>
	/// Singletons register how to tear themselves down, so that a test can start afresh.
	/// </summary>
	public static class TestTearDown
	{
		private static readonly List<(TeardownPhase phase, Action action)> _teardowns = new List<(TeardownPhase, Action)>();

		public static void RegisterForSingletonTeardown(TeardownPhase phase, Action teardownAction)
		{
			_teardowns.Add((phase, teardownAction));
		}

		/// <summary>
		/// Runs each registered teardown, the main thread's first, and forgets them.
		/// </summary>
		public static void TearDown()
		{
			var teardowns = new List<(TeardownPhase phase, Action action)>(_teardowns);
			_teardowns.Clear();
			foreach (TeardownPhase phase in new[] {TeardownPhase.MainThread, TeardownPhase.ThreadSafe})
				foreach (var teardown in teardowns)
					if (teardown.phase == phase)
						teardown.action();
		}
	}
}
