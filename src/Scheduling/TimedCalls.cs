/*
 * Turns two clock feeds into fixed-rate events. Four delayed-function callers hold timers whose
 * callbacks fire the public events. FixedUpdate advances the two simulation-time callers, and
 * Update advances the two player-time callers; in each pair the sector caller goes first.
 * Listeners use the Register and Unregister pairs on the twelve events, while StartRepeating and
 * StopRepeating put extra timers straight onto the simulation-time callers. Clear empties every
 * event and cleans up all four callers.
 */
using System;
using SeltaVel.Core.Help;
using SeltaVel.Core.Timing;

namespace SeltaVel.Common.Scheduling
{
	/// <summary>
	/// Periodic callbacks driven by a delay period in seconds: 0.05 gives twenty calls per second,
	/// 0.2 five, 1 one, and 2 one every two seconds.
	/// </summary>
	public class TimedCalls
	{
		/// <summary>
		/// Four callers are kept: plain and sector steps, each in simulation time and in player
		/// (real) time. Only the simulation-time callers get the twenty-per-second and two-second
		/// timers; player time has only one and five per second.
		/// </summary>
		public TimedCalls()
		{
			// The event fields these timers fire are set by field initializers, which run before
			// this body. Each timer reads its field only when it fires, so replacing a public
			// event field later redirects that timer.
			_fnCaller = new DelayedFunctionCaller<ITimeStep>();
			_fnCaller_PlayerTime = new DelayedFunctionCaller<ITimeStep>();
			_fnSectorCaller = new DelayedFunctionCaller<ISectorTimeStep>();
			_fnSectorCaller_PlayerTime = new DelayedFunctionCaller<ISectorTimeStep>();
			// SectorFive_Second, SectorOnce_Second, SectorHalf_Second and SectorTwenty_Second all
			// hang off this caller, so they follow fixed steps rather than frames.
			_fnSectorCaller.Add(new DelayedFunction<ISectorTimeStep>
			{
				FunctionToCall = delegate(ISectorTimeStep dt)
				{
					SectorFive_Second.CallMyEvent(dt);
				},
				Period = 0.2f
			});
			_fnSectorCaller.Add(new DelayedFunction<ISectorTimeStep>
			{
				FunctionToCall = delegate(ISectorTimeStep dt)
				{
					SectorOnce_Second.CallMyEvent(dt);
				},
				Period = 1f
			});
			_fnSectorCaller.Add(new DelayedFunction<ISectorTimeStep>
			{
				FunctionToCall = delegate(ISectorTimeStep dt)
				{
					SectorHalf_Second.CallMyEvent(dt);
				},
				Period = 2f
			});
			_fnSectorCaller.Add(new DelayedFunction<ISectorTimeStep>
			{
				FunctionToCall = delegate(ISectorTimeStep dt)
				{
					SectorTwenty_Second.CallMyEvent(dt);
				},
				Period = 0.05f
			});
			// Player-time timers sit on their own callers so that Update, not FixedUpdate,
			// advances them.
			_fnSectorCaller_PlayerTime.Add(new DelayedFunction<ISectorTimeStep>
			{
				FunctionToCall = delegate(ISectorTimeStep dt)
				{
					SectorOnce_Second_PlayerTime.CallMyEvent(dt);
				},
				Period = 1f
			});
			_fnSectorCaller_PlayerTime.Add(new DelayedFunction<ISectorTimeStep>
			{
				FunctionToCall = delegate(ISectorTimeStep dt)
				{
					SectorFive_Second_PlayerTime.CallMyEvent(dt);
				},
				Period = 0.2f
			});
			// The plain-step timers mirror the sector set one for one, with the same four periods,
			// and fire the events without the Sector prefix.
			_fnCaller.Add(new DelayedFunction<ITimeStep>
			{
				FunctionToCall = delegate(ITimeStep dt)
				{
					Five_Second.CallMyEvent(dt);
				},
				Period = 0.2f
			});
			_fnCaller.Add(new DelayedFunction<ITimeStep>
			{
				FunctionToCall = delegate(ITimeStep dt)
				{
					Once_Second.CallMyEvent(dt);
				},
				Period = 1f
			});
			_fnCaller.Add(new DelayedFunction<ITimeStep>
			{
				FunctionToCall = delegate(ITimeStep dt)
				{
					Half_Second.CallMyEvent(dt);
				},
				Period = 2f
			});
			_fnCaller.Add(new DelayedFunction<ITimeStep>
			{
				FunctionToCall = delegate(ITimeStep dt)
				{
					Twenty_Second.CallMyEvent(dt);
				},
				Period = 0.05f
			});
			// The plain player-time timers match the sector ones, at one and five per second.
			_fnCaller_PlayerTime.Add(new DelayedFunction<ITimeStep>
			{
				FunctionToCall = delegate(ITimeStep dt)
				{
					Once_Second_PlayerTime.CallMyEvent(dt);
				},
				Period = 1f
			});
			_fnCaller_PlayerTime.Add(new DelayedFunction<ITimeStep>
			{
				FunctionToCall = delegate(ITimeStep dt)
				{
					Five_Second_PlayerTime.CallMyEvent(dt);
				},
				Period = 0.2f
			});
		}

		/// <summary>
		/// Listeners are cleared first and the callers are cleaned up after. Whatever CleanUp
		/// leaves in place, the events those timers fire no longer have listeners.
		/// </summary>
		public void Clear()
		{
			// One counter is carried through all twelve events.
			int clearedCount = 0;
			Twenty_Second.ClearInvocations(ref clearedCount);
			Five_Second.ClearInvocations(ref clearedCount);
			Once_Second.ClearInvocations(ref clearedCount);
			Half_Second.ClearInvocations(ref clearedCount);
			Once_Second_PlayerTime.ClearInvocations(ref clearedCount);
			Five_Second_PlayerTime.ClearInvocations(ref clearedCount);
			SectorTwenty_Second.ClearInvocations(ref clearedCount);
			SectorFive_Second.ClearInvocations(ref clearedCount);
			SectorOnce_Second.ClearInvocations(ref clearedCount);
			SectorHalf_Second.ClearInvocations(ref clearedCount);
			SectorOnce_Second_PlayerTime.ClearInvocations(ref clearedCount);
			SectorFive_Second_PlayerTime.ClearInvocations(ref clearedCount);
			_fnSectorCaller.CleanUp();
			_fnSectorCaller_PlayerTime.CleanUp();
			_fnCaller.CleanUp();
			_fnCaller_PlayerTime.CleanUp();
		}

		/// <summary>
		/// Extra timers go only onto the simulation-time callers, so FixedUpdate drives them; there
		/// is no player-time variant. To remove one, pass the instance given here to StopRepeating.
		/// </summary>
		public void StartRepeating(DelayedFunction<ISectorTimeStep> fn)
		{
			_fnSectorCaller.Add(fn);
		}

		public void StartRepeating(DelayedFunction<ITimeStep> fn)
		{
			_fnCaller.Add(fn);
		}

		public void StopRepeating(DelayedFunction<ISectorTimeStep> fn)
		{
			_fnSectorCaller.Remove(fn);
		}

		public void StopRepeating(DelayedFunction<ITimeStep> fn)
		{
			_fnCaller.Remove(fn);
		}

		/// <summary>
		/// Sector timers are advanced before plain ones in every step. This order matters only when
		/// listeners of the two sets share state.
		/// </summary>
		public void FixedUpdate(ITimeStep timeStep, ISectorTimeStep sectorTimeStep)
		{
			_fnSectorCaller.PassageOfTIme(sectorTimeStep);
			_fnCaller.PassageOfTIme(timeStep);
		}

		/// <summary>
		/// Called per frame, it advances only the player-time callers through PassageOfRealTime and
		/// leaves the simulation timers to FixedUpdate.
		/// </summary>
		public void Update(ITimeStep timeStep, ISectorTimeStep sectorTimeStep)
		{
			_fnSectorCaller_PlayerTime.PassageOfRealTime(sectorTimeStep);
			_fnCaller_PlayerTime.PassageOfRealTime(timeStep);
		}

		/// <summary>
		/// Each overload pair is chosen by delegate type. A lambda whose body compiles for both
		/// ISectorTimeStep and ITimeStep is ambiguous, so give its parameter an explicit type.
		/// </summary>
		public void RegisterFor20PerSecond(Action<ISectorTimeStep> fn)
		{
			SectorTwenty_Second.RegWithEvent(fn);
		}

		public void UnregisterFor20PerSecond(Action<ISectorTimeStep> fn)
		{
			SectorTwenty_Second.UnregWithEvent(fn);
		}

		public void RegisterFor5PerSecond(Action<ISectorTimeStep> fn)
		{
			SectorFive_Second.RegWithEvent(fn);
		}

		public void UnregisterFor5PerSecond(Action<ISectorTimeStep> fn)
		{
			SectorFive_Second.UnregWithEvent(fn);
		}

		public void RegisterFor1PerSecond(Action<ISectorTimeStep> fn)
		{
			SectorOnce_Second.RegWithEvent(fn);
		}

		public void UnregisterFor1PerSecond(Action<ISectorTimeStep> fn)
		{
			SectorOnce_Second.UnregWithEvent(fn);
		}

		/// <summary>
		/// Fires every 2 seconds.
		/// </summary>
		public void RegisterForHalfPerSecond(Action<ISectorTimeStep> fn)
		{
			SectorHalf_Second.RegWithEvent(fn);
		}

		public void UnregisterForHalfPerSecond(Action<ISectorTimeStep> fn)
		{
			SectorHalf_Second.UnregWithEvent(fn);
		}

		/// <summary>
		/// Player-time events exist only at one and five per second; there is no player-time
		/// twenty-per-second or two-second registration.
		/// </summary>
		public void RegisterFor1PerSecond_PlayerTime(Action<ISectorTimeStep> fn)
		{
			SectorOnce_Second_PlayerTime.RegWithEvent(fn);
		}

		public void UnregisterFor1PerSecond_PlayerTime(Action<ISectorTimeStep> fn)
		{
			SectorOnce_Second_PlayerTime.UnregWithEvent(fn);
		}

		public void RegisterFor5PerSecond_PlayerTime(Action<ISectorTimeStep> fn)
		{
			SectorFive_Second_PlayerTime.RegWithEvent(fn);
		}

		public void UnregisterFor5PerSecond_PlayerTime(Action<ISectorTimeStep> fn)
		{
			SectorFive_Second_PlayerTime.UnregWithEvent(fn);
		}

		/// <summary>
		/// These plain-step overloads mirror the sector ones above, and their timers are advanced
		/// by the same FixedUpdate call, right after the sector timers.
		/// </summary>
		public void RegisterFor20PerSecond(Action<ITimeStep> fn)
		{
			Twenty_Second.RegWithEvent(fn);
		}

		public void UnregisterFor20PerSecond(Action<ITimeStep> fn)
		{
			Twenty_Second.UnregWithEvent(fn);
		}

		public void RegisterFor5PerSecond(Action<ITimeStep> fn)
		{
			Five_Second.RegWithEvent(fn);
		}

		public void UnregisterFor5PerSecond(Action<ITimeStep> fn)
		{
			Five_Second.UnregWithEvent(fn);
		}

		public void RegisterFor1PerSecond(Action<ITimeStep> fn)
		{
			Once_Second.RegWithEvent(fn);
		}

		public void UnregisterFor1PerSecond(Action<ITimeStep> fn)
		{
			Once_Second.UnregWithEvent(fn);
		}

		public void RegisterForHalfPerSecond(Action<ITimeStep> fn)
		{
			Half_Second.RegWithEvent(fn);
		}

		public void UnregisterForHalfPerSecond(Action<ITimeStep> fn)
		{
			Half_Second.UnregWithEvent(fn);
		}

		public void RegisterFor1PerSecond_PlayerTime(Action<ITimeStep> fn)
		{
			Once_Second_PlayerTime.RegWithEvent(fn);
		}

		public void UnregisterFor1PerSecond_PlayerTime(Action<ITimeStep> fn)
		{
			Once_Second_PlayerTime.UnregWithEvent(fn);
		}

		public void RegisterFor5PerSecond_PlayerTime(Action<ITimeStep> fn)
		{
			Five_Second_PlayerTime.RegWithEvent(fn);
		}

		public void UnregisterFor5PerSecond_PlayerTime(Action<ITimeStep> fn)
		{
			Five_Second_PlayerTime.UnregWithEvent(fn);
		}

		/// <summary>
		/// The events are public fields, so code can also register on them or fire them directly,
		/// without going through these wrappers.
		/// </summary>
		public CallbackWithArg<ITimeStep> Twenty_Second = new CallbackWithArg<ITimeStep>("Twenty per second vehicle");

		public CallbackWithArg<ITimeStep> Five_Second = new CallbackWithArg<ITimeStep>("Five per second vehicle");

		public CallbackWithArg<ITimeStep> Once_Second = new CallbackWithArg<ITimeStep>("Once per second vehicle");

		/// <summary>
		/// Fed by the two-second timer.
		/// </summary>
		public CallbackWithArg<ITimeStep> Half_Second = new CallbackWithArg<ITimeStep>("Once every two seconds vehicle");

		public CallbackWithArg<ISectorTimeStep> SectorTwenty_Second = new CallbackWithArg<ISectorTimeStep>("Twenty per second in sector vehicle");

		public CallbackWithArg<ISectorTimeStep> SectorFive_Second = new CallbackWithArg<ISectorTimeStep>("Five per second in sector vehicle");

		public CallbackWithArg<ISectorTimeStep> SectorOnce_Second = new CallbackWithArg<ISectorTimeStep>("Once per second in sector vehicle");

		public CallbackWithArg<ISectorTimeStep> SectorHalf_Second = new CallbackWithArg<ISectorTimeStep>("Once every two seconds in sector vehicle");

		/// <summary>
		/// These callers are public and set only in the constructor. Replacing one drops the
		/// built-in timers added to it there, and FixedUpdate, Update and Clear then use the new
		/// instance.
		/// </summary>
		public DelayedFunctionCaller<ISectorTimeStep> _fnSectorCaller;

		public DelayedFunctionCaller<ISectorTimeStep> _fnSectorCaller_PlayerTime;

		public CallbackWithArg<ITimeStep> Once_Second_PlayerTime = new CallbackWithArg<ITimeStep>("Once per second player time vehicle");

		public CallbackWithArg<ITimeStep> Five_Second_PlayerTime = new CallbackWithArg<ITimeStep>("Five per second player time vehicle");

		public CallbackWithArg<ISectorTimeStep> SectorOnce_Second_PlayerTime = new CallbackWithArg<ISectorTimeStep>("Once per second player time in sector vehicle");

		public CallbackWithArg<ISectorTimeStep> SectorFive_Second_PlayerTime = new CallbackWithArg<ISectorTimeStep>("Five per second player time in sector vehicle");

		public DelayedFunctionCaller<ITimeStep> _fnCaller;

		public DelayedFunctionCaller<ITimeStep> _fnCaller_PlayerTime;
	}
}
