/*
 * Gives a construct one scheduling module that other code registers callbacks with, and forwards
 * every registration except BeforeFixedUpdate to a private Scheduler, most of them to its
 * FixedUpdateCalls or TimedCalls parts. Most callback kinds come in an ISectorTimeStep and an
 * ITimeStep overload, so each registrant chooses which step type it receives. The owner drives the
 * module by calling BeforeFixedUpdate, FixedUpdate, Update, LateUpdate and TransformShifted.
 * BeforeFixedUpdate is handled here by a plain event; the other drive methods hand their steps to
 * the Scheduler. CleanUp empties the Scheduler in the internal phase.
 */
using System;
using SeltaVel.Common.Modules;
using SeltaVel.Core.Timing;
using SeltaVel.Profiling;

namespace SeltaVel.Common.Scheduling
{
    /// <summary>
    /// The construct, block and block part type parameters are only passed on to the base module;
    /// the scheduling code here does not use them.
    /// </summary>
    public abstract class ConstructSchedulerCommon<TConstruct, TBlock, TBlockPart> : AbstractMainConstructModule<TConstruct, TBlock, TBlockPart>, IScheduler
    {
        /// <summary>
        /// Starts with an empty handler that no caller can remove, because nothing else holds a
        /// reference to it, so invoking the event never meets null even after every registered
        /// handler is unregistered.
        /// </summary>
        public event Action<ITimeStep> BeforeFixedUpdateEvent = dt =>
        {
        };

        /// <summary>
        /// Exposes the Scheduler's once-only caller through the restricted interface, so users can
        /// queue one-shot calls but reach only what that interface offers.
        /// </summary>
        public IDelayedCallerOnlyOnceRestricted OneTimeCaller
        {
            get => _schedulerImplementation.OneTimeCaller;
        }

        protected ConstructSchedulerCommon(TConstruct c) : base(c)
        {
        }

        /// <summary>
        /// Created with the module and never replaced, so every forwarder and drive method below
        /// acts on this one Scheduler, whichever overload a registrant used.
        /// </summary>
        private readonly Scheduler _schedulerImplementation = new Scheduler();

        /// <summary>
        /// Runs the before-fixed-update handlers with the plain step. It is separate from
        /// FixedUpdate and does not touch the Scheduler, so the owner decides when it runs relative
        /// to the fixed update callbacks.
        /// </summary>
        public void BeforeFixedUpdate(ITimeStep dt)
        {
            BeforeFixedUpdateEvent(dt);
        }


        /// <summary>
        /// Uses ordinary delegate combining: registering the same handler twice makes it run twice
        /// per step, and each unregister removes one copy.
        /// </summary>
        public void RegisterForBeforeFixedUpdate(Action<ITimeStep> fn)
        {
            BeforeFixedUpdateEvent += fn;
        }

        public void UnregisterForBeforeFixedUpdate(Action<ITimeStep> fn)
        {
            BeforeFixedUpdateEvent -= fn;
        }

        /// <summary>
        /// Only the Internal phase clears the Scheduler; other phases do nothing here, and handlers
        /// on BeforeFixedUpdateEvent stay registered in every phase.
        /// </summary>
        protected override void CleanUp(CleanUpPhase phase)
        {
            if (phase == CleanUpPhase.Internal) _schedulerImplementation.Clear();
        }

        /// <summary>
        /// Lets a block callback follow its block's state: the change decides whether fn is added
        /// to or removed from the first sector-step fixed update list, following the rule in
        /// FixedUpdateCalls.
        /// </summary>
        public void RegisterOrUnregisterForFixedUpdate(Action<ISectorTimeStep> fn, IBlockStateChange change)
        {
            this._schedulerImplementation.FixedUpdateCalls.RegisterOrUnregisterForFixedUpdate(fn, change);
        }

        /// <summary>
        /// Each sector-step forwarder maps onto one FixedUpdateCalls list. The suffix picks the
        /// list, and that list's place in FixedUpdateCalls.Call decides when it runs within a step.
        /// </summary>
        public void RegisterForFixedUpdate(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.RegisterForFixedUpdate(fn);
        }

        public void UnregisterForFixedUpdate(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.UnregisterForFixedUpdate(fn);
        }

        public void RegisterForFixedUpdateTwo(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.RegisterForFixedUpdateTwo(fn);
        }

        public void UnregisterForFixedUpdateTwo(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.UnregisterForFixedUpdateTwo(fn);
        }

        public void RegisterForFixedUpdateThree(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.RegisterForFixedUpdateThree(fn);
        }

        public void UnregisterForFixedUpdateThree(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.UnregisterForFixedUpdateThree(fn);
        }

        public void RegisterForFixedUpdateFour(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.RegisterForFixedUpdateFour(fn);
        }

        public void UnregisterForFixedUpdateFour(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.UnregisterForFixedUpdateFour(fn);
        }

        /// <summary>
        /// Update and late update registrations go straight to the Scheduler rather than to
        /// FixedUpdateCalls; late update callbacks take no step argument.
        /// </summary>
        public void RegisterForUpdate(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.RegisterForUpdate(fn);
        }

        public void UnregisterForUpdate(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.UnregisterForUpdate(fn);
        }

        public void RegisterForLateUpdate(Action fn)
        {
            this._schedulerImplementation.RegisterForLateUpdate(fn);
        }

        public void UnregisterForLateUpdate(Action fn)
        {
            this._schedulerImplementation.UnregisterForLateUpdate(fn);
        }

        /// <summary>
        /// Rate-based registrations go to the Scheduler's TimedCalls; the rate is chosen by which
        /// method is called, not by a parameter.
        /// </summary>
        public void RegisterFor5PerSecond(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.RegisterFor5PerSecond(fn);
        }

        public void UnregisterFor5PerSecond(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.UnregisterFor5PerSecond(fn);
        }

        public void RegisterFor1PerSecond(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.RegisterFor1PerSecond(fn);
        }

        public void UnregisterFor1PerSecond(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.UnregisterFor1PerSecond(fn);
        }

        public void RegisterForHalfPerSecond(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.RegisterForHalfPerSecond(fn);
        }

        public void UnregisterForHalfPerSecond(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.UnregisterForHalfPerSecond(fn);
        }

        public void RegisterFor20PerSecond(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.RegisterFor20PerSecond(fn);
        }

        public void UnregisterFor20PerSecond(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.UnregisterFor20PerSecond(fn);
        }

        /// <summary>
        /// Pass the same DelayedFunction instance to StopRepeating to end what this starts.
        /// </summary>
        public void StartRepeating(DelayedFunction<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.StartRepeating(fn);
        }

        public void StopRepeating(DelayedFunction<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.StopRepeating(fn);
        }

        /// <summary>
        /// The _PlayerTime methods forward to different TimedCalls methods from the plain rate
        /// ones, so registering with one does not register with the other. Here they take only the
        /// sector-step type.
        /// </summary>
        public void RegisterFor1PerSecond_PlayerTime(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.RegisterFor1PerSecond_PlayerTime(fn);
        }

        public void UnregisterFor1PerSecond_PlayerTime(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.UnregisterFor1PerSecond_PlayerTime(fn);
        }

        public void RegisterFor5PerSecond_PlayerTime(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.RegisterFor5PerSecond_PlayerTime(fn);
        }

        public void UnregisterFor5PerSecond_PlayerTime(Action<ISectorTimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.UnregisterFor5PerSecond_PlayerTime(fn);
        }

        /// <summary>
        /// Shift callbacks take no argument and are held by the Scheduler, which TransformShifted
        /// also calls into.
        /// </summary>
        public void RegisterForOnShiftEvent(Action fn)
        {
            this._schedulerImplementation.RegisterForOnShiftEvent(fn);
        }

        public void UnregisterForOnShiftEvent(Action fn)
        {
            this._schedulerImplementation.UnregisterForOnShiftEvent(fn);
        }

        /// <summary>
        /// These ITimeStep overloads mirror the sector-step ones above but target the plain-step
        /// lists of FixedUpdateCalls, which are kept apart from the sector-step lists.
        /// </summary>
        public void RegisterOrUnregisterForFixedUpdate(Action<ITimeStep> fn, IBlockStateChange change)
        {
            this._schedulerImplementation.FixedUpdateCalls.RegisterOrUnregisterForFixedUpdate(fn, change);
        }

        public void RegisterForFixedUpdate(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.RegisterForFixedUpdate(fn);
        }

        public void UnregisterForFixedUpdate(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.UnregisterForFixedUpdate(fn);
        }

        public void RegisterForFixedUpdateTwo(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.RegisterForFixedUpdateTwo(fn);
        }

        public void UnregisterForFixedUpdateTwo(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.UnregisterForFixedUpdateTwo(fn);
        }

        public void RegisterForFixedUpdateThree(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.RegisterForFixedUpdateThree(fn);
        }

        public void UnregisterForFixedUpdateThree(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.UnregisterForFixedUpdateThree(fn);
        }

        public void RegisterForFixedUpdateFour(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.RegisterForFixedUpdateFour(fn);
        }

        public void UnregisterForFixedUpdateFour(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.UnregisterForFixedUpdateFour(fn);
        }

        /// <summary>
        /// In this class, the Last list is reachable only through the plain-step overload.
        /// </summary>
        public void RegisterForFixedUpdateLast(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.RegisterForFixedUpdateLast(fn);
        }

        public void UnregisterForFixedUpdateLast(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.FixedUpdateCalls.UnregisterForFixedUpdateLast(fn);
        }

        public void RegisterForUpdate(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.RegisterForUpdate(fn);
        }

        public void UnregisterForUpdate(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.UnregisterForUpdate(fn);
        }

        public void RegisterFor5PerSecond(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.RegisterFor5PerSecond(fn);
        }

        public void UnregisterFor5PerSecond(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.UnregisterFor5PerSecond(fn);
        }

        public void RegisterFor1PerSecond(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.RegisterFor1PerSecond(fn);
        }

        public void UnregisterFor1PerSecond(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.UnregisterFor1PerSecond(fn);
        }

        public void RegisterForHalfPerSecond(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.RegisterForHalfPerSecond(fn);
        }

        public void UnregisterForHalfPerSecond(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.UnregisterForHalfPerSecond(fn);
        }

        public void RegisterFor20PerSecond(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.RegisterFor20PerSecond(fn);
        }

        public void UnregisterFor20PerSecond(Action<ITimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.UnregisterFor20PerSecond(fn);
        }

        public void StartRepeating(DelayedFunction<ITimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.StartRepeating(fn);
        }

        public void StopRepeating(DelayedFunction<ITimeStep> fn)
        {
            this._schedulerImplementation.TimedCalls.StopRepeating(fn);
        }

        /// <summary>
        /// Profiler timing brackets only the Scheduler's fixed update, with the same check at both
        /// ends; BeforeFixedUpdate falls outside this timing.
        /// </summary>
        public void FixedUpdate(ITimeStep timeStep, ISectorTimeStep sectorTimeStep)
        {
            if (P.Active) AbstractModule<SchedulerProfile>.Instance.FixedUpdateCallbacks.Start();
            _schedulerImplementation.FixedUpdate(timeStep, sectorTimeStep);
            if (P.Active) AbstractModule<SchedulerProfile>.Instance.FixedUpdateCallbacks.Finish(-1f);
        }

        /// <summary>
        /// Update, LateUpdate and TransformShifted forward to the Scheduler without profiling.
        /// </summary>
        public void Update(ITimeStep timeStep, ISectorTimeStep sectorTimeStep)
        {
            this._schedulerImplementation.Update(timeStep, sectorTimeStep);
        }

        public void LateUpdate()
        {
            this._schedulerImplementation.LateUpdate();
        }

        public void TransformShifted()
        {
            this._schedulerImplementation.TransformShifted();
        }

        /// <summary>
        /// Returns a coupler bound to fn without registering it; fn joins the first sector-step
        /// list only when Couple or Toggle is called on the coupler.
        /// </summary>
        public IEventCoupler FixedUpdate(Action<ISectorTimeStep> fn)
        {
            return _schedulerImplementation.FixedUpdateCalls.FixedUpdate(fn);
        }

        public IEventCoupler FixedUpdate(Action<ITimeStep> fn)
        {
            return _schedulerImplementation.FixedUpdateCalls.FixedUpdate(fn);
        }
    }
}
