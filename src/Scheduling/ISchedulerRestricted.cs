/*
 * Declares the surface a module uses to hook callbacks into scheduled update lists. Every
 * RegisterForX has an UnregisterForX taking the same delegate type, and many lists come in two
 * overloads whose delegates take ISectorTimeStep or ITimeStep. Because those overloads differ only
 * by delegate parameter type, a lambda with an untyped parameter may be ambiguous, so state the
 * parameter type explicitly. One-shot work goes through OneTimeCaller, repeating delayed work
 * through StartRepeating and StopRepeating.
 */
using System;
using SeltaVel.Modding;
using SeltaVel.Core.Timing;

namespace SeltaVel.Common.Scheduling
{
    public interface ISchedulerRestricted : IRestrictedModuleInterface
    {
        /// <summary>
        /// Entry to the one-shot queue declared by IDelayedCallerOnlyOnceRestricted.
        /// </summary>
        IDelayedCallerOnlyOnceRestricted OneTimeCaller { get; }

        /// <summary>
        /// Unlike the Register methods, these return an IEventCoupler handle for later Couple,
        /// Decouple or Toggle.
        /// </summary>
        IEventCoupler FixedUpdate(Action<ISectorTimeStep> fn);
        IEventCoupler FixedUpdate(Action<ITimeStep> fn);

        /// <summary>
        /// Takes an IBlockStateChange in place of choosing between the register and unregister
        /// calls.
        /// </summary>
        void RegisterOrUnregisterForFixedUpdate(Action<ISectorTimeStep> fn, IBlockStateChange change);
        void RegisterForFixedUpdate(Action<ISectorTimeStep> fn);
        void UnregisterForFixedUpdate(Action<ISectorTimeStep> fn);
        /// <summary>
        /// Before-fixed-update accepts only ITimeStep delegates, matching
        /// IScheduler.BeforeFixedUpdate, which receives only an ITimeStep.
        /// </summary>
        void RegisterForBeforeFixedUpdate(Action<ITimeStep> fn);
        void UnregisterForBeforeFixedUpdate(Action<ITimeStep> fn);
        void RegisterForFixedUpdateTwo(Action<ISectorTimeStep> fn);
        void UnregisterForFixedUpdateTwo(Action<ISectorTimeStep> fn);
        void RegisterForFixedUpdateThree(Action<ISectorTimeStep> fn);
        void UnregisterForFixedUpdateThree(Action<ISectorTimeStep> fn);
        void RegisterForFixedUpdateFour(Action<ISectorTimeStep> fn);
        void UnregisterForFixedUpdateFour(Action<ISectorTimeStep> fn);
        void RegisterForUpdate(Action<ISectorTimeStep> fn);
        void UnregisterForUpdate(Action<ISectorTimeStep> fn);
        /// <summary>
        /// LateUpdate handlers take no argument, matching the parameterless IScheduler.LateUpdate.
        /// </summary>
        void RegisterForLateUpdate(Action fn);
        void UnregisterForLateUpdate(Action fn);
        void RegisterFor5PerSecond(Action<ISectorTimeStep> fn);
        void UnregisterFor5PerSecond(Action<ISectorTimeStep> fn);
        void RegisterFor1PerSecond(Action<ISectorTimeStep> fn);
        void UnregisterFor1PerSecond(Action<ISectorTimeStep> fn);
        void RegisterForHalfPerSecond(Action<ISectorTimeStep> fn);
        void UnregisterForHalfPerSecond(Action<ISectorTimeStep> fn);
        void RegisterFor20PerSecond(Action<ISectorTimeStep> fn);
        void UnregisterFor20PerSecond(Action<ISectorTimeStep> fn);

        /// <summary>
        /// Repeating work is passed as a DelayedFunction object, not a bare delegate.
        /// </summary>
        void StartRepeating(DelayedFunction<ISectorTimeStep> fn);
        void StopRepeating(DelayedFunction<ISectorTimeStep> fn);

        /// <summary>
        /// PlayerTime variants exist only for 1 and 5 per second, and only with ISectorTimeStep
        /// delegates.
        /// </summary>
        void RegisterFor1PerSecond_PlayerTime(Action<ISectorTimeStep> fn);
        void UnregisterFor1PerSecond_PlayerTime(Action<ISectorTimeStep> fn);
        void RegisterFor5PerSecond_PlayerTime(Action<ISectorTimeStep> fn);
        void UnregisterFor5PerSecond_PlayerTime(Action<ISectorTimeStep> fn);
        void RegisterForOnShiftEvent(Action fn);
        void UnregisterForOnShiftEvent(Action fn);

        #region ITimeStep Versions

        /// <summary>
        /// This region repeats the lists for ITimeStep delegates, adds FixedUpdateLast, and has no
        /// PlayerTime, LateUpdate or OnShift members.
        /// </summary>
        void RegisterOrUnregisterForFixedUpdate(Action<ITimeStep> fn, IBlockStateChange change);
        void RegisterForFixedUpdate(Action<ITimeStep> fn);
        void UnregisterForFixedUpdate(Action<ITimeStep> fn);
        void RegisterForFixedUpdateTwo(Action<ITimeStep> fn);
        void UnregisterForFixedUpdateTwo(Action<ITimeStep> fn);
        void RegisterForFixedUpdateThree(Action<ITimeStep> fn);
        void UnregisterForFixedUpdateThree(Action<ITimeStep> fn);
        void RegisterForFixedUpdateFour(Action<ITimeStep> fn);
        void UnregisterForFixedUpdateFour(Action<ITimeStep> fn);
        void RegisterForFixedUpdateLast(Action<ITimeStep> fn);
        void UnregisterForFixedUpdateLast(Action<ITimeStep> fn);
        void RegisterForUpdate(Action<ITimeStep> fn);
        void UnregisterForUpdate(Action<ITimeStep> fn);
        void RegisterFor5PerSecond(Action<ITimeStep> fn);
        void UnregisterFor5PerSecond(Action<ITimeStep> fn);
        void RegisterFor1PerSecond(Action<ITimeStep> fn);
        void UnregisterFor1PerSecond(Action<ITimeStep> fn);
        void RegisterForHalfPerSecond(Action<ITimeStep> fn);
        void UnregisterForHalfPerSecond(Action<ITimeStep> fn);
        void RegisterFor20PerSecond(Action<ITimeStep> fn);
        void UnregisterFor20PerSecond(Action<ITimeStep> fn);
        void StartRepeating(DelayedFunction<ITimeStep> fn);
        void StopRepeating(DelayedFunction<ITimeStep> fn);
        #endregion
    }
}
