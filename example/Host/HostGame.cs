using SeltaVel.Common.Modules;
using SeltaVel.Common.Scheduling;
using SeltaVel.Core.Timing;
using SeltaVel.Modding;

namespace Example.Host
{
	/// <summary>
	/// The game around the code: it registers the plugin assemblies and runs the frame loop.
	/// </summary>
	public static class HostGame
	{
		private static bool _started;

		private static double _time;

		public static void Start()
		{
			if (_started) return;
			_started = true;
			PluginLoader.Instance.Register(typeof(HostGame).Assembly);
			PluginLoader.Instance.Register(typeof(ModuleCreator).Assembly);
		}

		/// <summary>
		/// One frame of dt seconds: the clock advances, then each construct's scheduler runs its
		/// fixed update, update and late update.
		/// </summary>
		public static void Tick(float dt, params HostConstruct[] constructs)
		{
			var timer = GameTimer.Instance;
			timer.DeltaTimeCache = dt;
			timer.FixedDeltaTimeCache = dt;
			_time += dt;
			timer.RealTimeSinceStartUpCache = (float) _time;
			timer.TimeCache = (float) _time;
			timer.GameTime = _time;
			timer.FrameCounter++;
			timer.FrameCounterUpdate++;
			var step = new TimeStep(dt);
			foreach (var construct in constructs)
			{
				var scheduler = construct.Module<IScheduler>();
				if (scheduler == null) continue;
				scheduler.BeforeFixedUpdate(step);
				scheduler.FixedUpdate(step, step);
				scheduler.Update(step, step);
				scheduler.LateUpdate();
			}
		}
	}
}
