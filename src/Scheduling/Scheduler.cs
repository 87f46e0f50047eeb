/*
 * Runs per-frame work for a host that calls FixedUpdate, Update and LateUpdate on it. A fixed step
 * runs the fixed-update calls and then the simulation-time timers. A frame update fires the two
 * update events and then the player-time timers. Both end by running the one-time caller.
 * Listeners join through the Register and Unregister pairs or through the public fields, and Clear
 * drops them all.
 */
using System;
using SeltaVel.Core.Help;
using SeltaVel.Core.Threading;
using SeltaVel.Core.Timing;

namespace SeltaVel.Common.Scheduling
{
	public class Scheduler
	{
		public void FixedUpdate(ITimeStep timeStep, ISectorTimeStep sectorTimeStep)
		{
			// Fixed-update calls run before the timers, so a timer that fires in this step sees
			// the work those calls did.
			FixedUpdateCalls.Call(timeStep, sectorTimeStep);
			TimedCalls.FixedUpdate(timeStep, sectorTimeStep);
			// The one-time caller also runs at the end of Update, so queued work runs after
			// whichever of the two comes next.
			OneTimeCaller.Run();
		}

		public void Update(ITimeStep timeStep, ISectorTimeStep sectorTimeStep)
		{
			UpdateEvent.CallMyEvent(timeStep);
			SectorUpdateEvent.CallMyEvent(sectorTimeStep);
			TimedCalls.Update(timeStep, sectorTimeStep);
			OneTimeCaller.Run();
		}

		public void LateUpdate()
		{
			LateUpdateEvent.CallMyEvent();
		}

		public void Clear()
		{
			TimedCalls.Clear();
			FixedUpdateCalls.Clear();
			OneTimeCaller.Clear();
			int clearedCount = 0;
			// The same counter is passed through all four events in turn.
			SectorUpdateEvent.ClearInvocations(ref clearedCount);
			UpdateEvent.ClearInvocations(ref clearedCount);
			LateUpdateEvent.ClearInvocations(ref clearedCount);
			ShiftEvent.ClearInvocations(ref clearedCount);
		}

		public void RegisterForUpdate(Action<ITimeStep> fn)
		{
			UpdateEvent.RegWithEvent(fn);
		}

		public void UnregisterForUpdate(Action<ITimeStep> fn)
		{
			UpdateEvent.UnregWithEvent(fn);
		}

		public void RegisterForUpdate(Action<ISectorTimeStep> fn)
		{
			SectorUpdateEvent.RegWithEvent(fn);
		}

		public void UnregisterForUpdate(Action<ISectorTimeStep> fn)
		{
			SectorUpdateEvent.UnregWithEvent(fn);
		}

		public void RegisterForLateUpdate(Action fn)
		{
			LateUpdateEvent.RegWithEvent(fn, false);
		}

		public void UnregisterForLateUpdate(Action fn)
		{
			LateUpdateEvent.UnregWithEvent(fn);
		}

		public void RegisterForOnShiftEvent(Action fn)
		{
			ShiftEvent.RegWithEvent(fn, false);
		}

		public void UnregisterForOnShiftEvent(Action fn)
		{
			ShiftEvent.UnregWithEvent(fn);
		}

		public void TransformShifted()
		{
			ShiftEvent.CallMyEvent();
		}

		/// <summary>
		/// These fields are public and not readonly, unlike OneTimeCaller, so they can be replaced;
		/// FixedUpdate, Update and Clear use whichever instance is current.
		/// </summary>
		public FixedUpdateCalls FixedUpdateCalls = new FixedUpdateCalls();

		public TimedCalls TimedCalls = new TimedCalls();

		public readonly DelayedCallerOnlyOnce OneTimeCaller = new DelayedCallerOnlyOnce();

		public CallbackWithArg<ISectorTimeStep> SectorUpdateEvent = new CallbackWithArg<ISectorTimeStep>("Construct sector update event");

		public CallbackWithArg<ITimeStep> UpdateEvent = new CallbackWithArg<ITimeStep>("Construct update event");

		public Callback LateUpdateEvent = new Callback("Construct late update event");

		public Callback ShiftEvent = new Callback("Construct shift event");
	}
}
