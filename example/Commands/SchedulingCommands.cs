/*
 * Registers a counter at every rate of a host construct's scheduler module, plus a one-shot
 * delayed call and an event coupler. It then ticks the construct in 0.02 s steps and prints how
 * often each ran and when the one-shot fired. Finally it shows the order in which PriorityCaller
 * runs callbacks added with mixed priorities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example.Host;
using SeltaVel.Common.Scheduling;
using SeltaVel.Core.Timing;

namespace Example.Commands
{
	public static class SchedulingCommands
	{
		[Command("schedule", "<seconds> <one-shot delay>: runs calls registered at each rate in 0.02 s steps; the event coupler is on for the first half")]
		public static void Schedule(string[] args)
		{
			var a = new Args(args);
			float seconds = Args.F(a.Positional.ElementAtOrDefault(0) ?? "2");
			float delay = Args.F(a.Positional.ElementAtOrDefault(1) ?? "1");
			var construct = new HostConstruct().Build();
			var scheduler = construct.Module<ISchedulerRestricted>();
			var counts = new Dictionary<string, int>();
			// Increments a name's count; every name is seeded with 0 first, so rates that never
			// run still print.
			Action<string> count = name => counts[name] = counts.GetValueOrDefault(name) + 1;
			foreach (var name in new[] {"before fixed update", "fixed update", "fixed update two", "fixed update three", "fixed update four", "fixed update last", "update", "late update", "20 per second", "5 per second", "1 per second", "half per second", "1 per second (player time)", "5 per second (player time)", "event coupler"})
				counts[name] = 0;
			scheduler.RegisterForBeforeFixedUpdate((ITimeStep t) => count("before fixed update"));
			scheduler.RegisterForFixedUpdate((ISectorTimeStep t) => count("fixed update"));
			scheduler.RegisterForFixedUpdateTwo((ISectorTimeStep t) => count("fixed update two"));
			scheduler.RegisterForFixedUpdateThree((ISectorTimeStep t) => count("fixed update three"));
			scheduler.RegisterForFixedUpdateFour((ISectorTimeStep t) => count("fixed update four"));
			scheduler.RegisterForFixedUpdateLast((ITimeStep t) => count("fixed update last"));
			scheduler.RegisterForUpdate((ISectorTimeStep t) => count("update"));
			scheduler.RegisterForLateUpdate(() => count("late update"));
			scheduler.RegisterFor20PerSecond((ISectorTimeStep t) => count("20 per second"));
			scheduler.RegisterFor5PerSecond((ISectorTimeStep t) => count("5 per second"));
			scheduler.RegisterFor1PerSecond((ISectorTimeStep t) => count("1 per second"));
			scheduler.RegisterForHalfPerSecond((ISectorTimeStep t) => count("half per second"));
			scheduler.RegisterFor1PerSecond_PlayerTime((ISectorTimeStep t) => count("1 per second (player time)"));
			scheduler.RegisterFor5PerSecond_PlayerTime((ISectorTimeStep t) => count("5 per second (player time)"));
			// The one-shot time is measured from this point, so it prints relative to the start of
			// the run.
			float start = GameTimer.Instance.RealTimeSinceStartUpCache;
			float? oneShotAt = null;
			scheduler.OneTimeCaller.AddFromDelay(delay, () => oneShotAt = GameTimer.Instance.RealTimeSinceStartUpCache - start);
			// The coupler is switched on by a FullyLoadedAndInitiated change and off by a Killed
			// change halfway through.
			var coupler = scheduler.FixedUpdate((ITimeStep t) => count("event coupler"));
			coupler.Toggle(new BlockStateChange(BlockStateChangeType.FullyLoadedAndInitiated));
			// The step count is rounded, so 2 s gives 100 steps. The coupler is then switched off
			// before the tick at index 50, leaving it on for the first 50 ticks.
			int steps = (int) Math.Round(seconds / 0.02f);
			for (int i = 0; i < steps; i++)
			{
				if (i == steps / 2) coupler.Toggle(new BlockStateChange(BlockStateChangeType.Killed));
				HostGame.Tick(0.02f, construct);
			}

			Console.WriteLine($"{steps} steps of 0.02 s ({seconds} s):");
			foreach (var pair in counts) Console.WriteLine($"  {pair.Key}: {pair.Value}");
			Console.WriteLine(oneShotAt.HasValue ? $"one-shot call (delay {delay} s) ran at {oneShotAt.Value:0.00} s" : $"one-shot call (delay {delay} s) did not run");

			var order = new List<string>();
			// Three priority levels, 0 to 2. Callbacks are added out of order so the printed list
			// shows the order Call uses.
			var caller = new PriorityCaller<string>(3);
			caller.Add(s => order.Add("priority 2 " + s), 2);
			caller.Add(s => order.Add("priority 0 " + s), 0);
			caller.Add(s => order.Add("priority 1 " + s), 1);
			caller.Call("call");
			Console.WriteLine("priority caller order: " + string.Join(", ", order));
		}
	}
}
