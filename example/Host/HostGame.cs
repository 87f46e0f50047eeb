using System.Linq;
using SeltaVel.Common.Modules;
using SeltaVel.Common.Scheduling;
using SeltaVel.Core.Timing;
using SeltaVel.Modding;
using UnityEngine;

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
		/// One frame of dt seconds: the clocks advance, each construct's scheduler runs its fixed
		/// update, the game's fixed update event is raised, the schedulers run their update and
		/// late update, and the pool runs its jobs.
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
			Time.deltaTime = dt;
			Time.time = Time.realtimeSinceStartup = (float) _time;
			Time.frameCount++;
			var step = new TimeStep(dt);
			var schedulers = constructs.Select(c => c.Module<IScheduler>()).Where(s => s != null).ToList();
			foreach (var scheduler in schedulers)
			{
				scheduler.BeforeFixedUpdate(step);
				scheduler.FixedUpdate(step, step);
			}

			GameEvents.FixedUpdateEvent.CallMyEvent(step);
			foreach (var scheduler in schedulers)
			{
				scheduler.Update(step, step);
				scheduler.LateUpdate();
			}

			GameEvents.PoolUpdate.Run(step);
		}
	}
}
