using System;
using SeltaVel.Core.Help;
using SeltaVel.Core.Threading.Pools;

namespace SeltaVel.Core.Timing
{
	/// <summary>
	/// The game's global events. The host's frame loop raises the fixed update and runs the pool;
	/// a mode change raises the scene change.
	/// </summary>
	public class GameEvents
	{
		public static readonly CallbackWithArg<ITimeStep> FixedUpdateEvent = new CallbackWithArg<ITimeStep>("Fixed update");

		public static readonly Callback SceneChange = new Callback("Scene change");

		public static readonly Callback RebuildMaterials = new Callback("Rebuild materials");

		/// <summary>
		/// The jobs run once a frame, phase by phase.
		/// </summary>
		public static readonly Pool PoolUpdate = new Pool();

		public void __SceneChange()
		{
			SceneChange.CallMyEvent();
		}

		public void __AfterPriorBeforeAwake()
		{
		}

		public void __Awake()
		{
		}

		public void __Start()
		{
		}

		/// <summary>
		/// Work handed back to the main thread; this code runs on one thread, so it runs at once.
		/// </summary>
		public static class Callbacks
		{
			public static void DispatchToMainThread(Action action)
			{
				action();
			}
		}
	}
}
