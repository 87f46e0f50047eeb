/*
 * Tests the scheduler parts. One test runs the example's schedule command and checks the call
 * count for each rate. The others call DelayedCallerOnlyOnce, a construct's IScheduler and a
 * FixedUpdateCalls coupler directly, then count how many times their callbacks run.
 */
using System.Collections.Generic;
using Example.Host;
using SeltaVel.Common.Modules;
using SeltaVel.Common.Scheduling;
using SeltaVel.Core.Timing;
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class SchedulingTests
	{
		[Fact]
		public void ScheduleCommandRunsEachRate()
		{
			string output = Run.Example("schedule", "4", "1");
			// The counts fit 4 seconds of 0.02 s fixed steps: 4 / 0.02 = 200 per step hook, 20 per
			// second × 4 = 80, and half per second × 4 = 2.
			foreach (var line in new[] {"fixed update: 200", "fixed update last: 200", "before fixed update: 200", "update: 200", "late update: 200", "20 per second: 80", "5 per second: 20", "1 per second: 4", "half per second: 2", "1 per second (player time): 4", "5 per second (player time): 20", "event coupler: 100"})
				Assert.Contains("  " + line + "\n", output);
			Assert.Matches(@"one-shot call \(delay 1 s\) ran at 1\.0[02] s", output);
			Assert.Contains("priority caller order: priority 0 call, priority 1 call, priority 2 call", output);
		}

		[Fact]
		public void OneShotCallsRunOnceWhenDueEarliestFirst()
		{
			var caller = new DelayedCallerOnlyOnce();
			var ran = new List<string>();
			caller.AddFromCallTime(3, () => ran.Add("three"));
			caller.AddFromCallTime(1, () => ran.Add("one"));
			// Neither call is due at 0.5, so nothing runs.
			caller.Run(0.5f);
			Assert.Empty(ran);
			caller.Run(5);
			caller.Run(6);
			// Run(5) runs both due calls, earliest first, and Run(6) runs neither again.
			Assert.Equal(new[] {"one", "three"}, ran);
			// A due call that adds an earlier one: both run, once each.
			bool added = false;
			caller.AddFromCallTime(7, () =>
			{
				ran.Add("seven");
				if (!added) caller.AddFromCallTime(6.5f, () => ran.Add("six"));
				added = true;
			});
			// The 6.5 call added while the 7 call runs is already due at 8, and it runs in the
			// same Run, after the call that added it. The added flag stops a second copy.
			caller.Run(8);
			Assert.Equal(new[] {"one", "three", "seven", "six"}, ran);
		}

		[Fact]
		public void CleanUpDropsEveryCallButBeforeFixedUpdate()
		{
			var construct = new HostConstruct().Build();
			var scheduler = construct.Module<IScheduler>();
			int fixedCalls = 0, beforeCalls = 0;
			scheduler.RegisterForFixedUpdate((ITimeStep t) => fixedCalls++);
			scheduler.RegisterForBeforeFixedUpdate((ITimeStep t) => beforeCalls++);
			construct.Destroy();
			HostGame.Tick(0.02f);
			scheduler.BeforeFixedUpdate(new TimeStep(0.02f));
			scheduler.FixedUpdate(new TimeStep(0.02f), new TimeStep(0.02f));
			Assert.Equal(0, fixedCalls);
			// After Destroy, fixed-update registrations no longer fire, but the
			// before-fixed-update one still does, and the scheduler reports itself inactive.
			Assert.Equal(1, beforeCalls);
			Assert.False(((ConstructSchedulerCommon<HostConstruct, HostBlock, HostPart>) scheduler).Active);
		}

		[Fact]
		public void EventCouplerFollowsTheBlockState()
		{
			int calls = 0;
			var fixedUpdate = new FixedUpdateCalls();
			var coupler = fixedUpdate.FixedUpdate((ITimeStep t) => calls++);
			coupler.Toggle(new BlockStateChange(BlockStateChangeType.Repaired));
			fixedUpdate.Call(new TimeStep(1), new TimeStep(1));
			coupler.Toggle(new BlockStateChange(BlockStateChangeType.DamageReceived));
			fixedUpdate.Call(new TimeStep(1), new TimeStep(1));
			coupler.Toggle(new BlockStateChange(BlockStateChangeType.Separated));
			fixedUpdate.Call(new TimeStep(1), new TimeStep(1));
			// Only two of the three fixed updates reach the handler, so the Toggle calls between
			// them turn the coupler on and off.
			Assert.Equal(2, calls);
		}
	}
}
