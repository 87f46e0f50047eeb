/*
 * Holds ten fixed update callback lists, five taking a sector step and five a plain step, and runs
 * them all in one fixed order when Call gets both steps. Register methods map by suffix onto a
 * list, and the unsuffixed ones use the first list of each kind. The RegisterOrUnregister methods
 * and the couplers returned by FixedUpdate also use only those first lists, and Clear empties all
 * ten.
 */
using System;
using SeltaVel.Core.Help;
using SeltaVel.Core.Timing;

namespace SeltaVel.Common.Scheduling
{
    public class FixedUpdateCalls
    {
        /// <summary>
        /// Each list is a separate CallbackWithArg, so unregistering from one list never removes a
        /// callback registered in another.
        /// </summary>
        public CallbackWithArg<ISectorTimeStep> SectorFixedUpdateEvent =
            new CallbackWithArg<ISectorTimeStep>("Sector Fixed Update Vehicle");

        public CallbackWithArg<ISectorTimeStep> SectorFixedUpdateEventTwo =
            new CallbackWithArg<ISectorTimeStep>("Sector Fixed Update Two Vehicle");

        public CallbackWithArg<ISectorTimeStep> SectorFixedUpdateEventThree =
            new CallbackWithArg<ISectorTimeStep>("Sector Fixed Update Three Vehicle");

        public CallbackWithArg<ISectorTimeStep> SectorFixedUpdateEventFour =
            new CallbackWithArg<ISectorTimeStep>("Sector Fixed Update Four Vehicle");

        public CallbackWithArg<ISectorTimeStep> SectorFixedUpdateEventLast =
            new CallbackWithArg<ISectorTimeStep>("Sector Fixed Update Last Vehicle");

        public CallbackWithArg<ITimeStep> FixedUpdateEvent = new CallbackWithArg<ITimeStep>("Fixed Update Vehicle");

        public CallbackWithArg<ITimeStep> FixedUpdateEventTwo =
            new CallbackWithArg<ITimeStep>("Fixed Update Two Vehicle");

        public CallbackWithArg<ITimeStep> FixedUpdateEventThree =
            new CallbackWithArg<ITimeStep>("Fixed Update Three Vehicle");

        public CallbackWithArg<ITimeStep> FixedUpdateEventFour =
            new CallbackWithArg<ITimeStep>("Fixed Update Four Vehicle");

        public CallbackWithArg<ITimeStep> FixedUpdateEventLast =
            new CallbackWithArg<ITimeStep>("Fixed Update Last Vehicle");

        public void Clear()
        {
            // Clearing covers all ten lists, sector-step and plain-step alike, passing one counter
            // by ref to each call in turn.
            int clearedCount = 0;
            this.SectorFixedUpdateEvent.ClearInvocations(ref clearedCount);
            this.SectorFixedUpdateEventTwo.ClearInvocations(ref clearedCount);
            this.SectorFixedUpdateEventThree.ClearInvocations(ref clearedCount);
            this.SectorFixedUpdateEventFour.ClearInvocations(ref clearedCount);
            this.SectorFixedUpdateEventLast.ClearInvocations(ref clearedCount);
            this.FixedUpdateEvent.ClearInvocations(ref clearedCount);
            this.FixedUpdateEventTwo.ClearInvocations(ref clearedCount);
            this.FixedUpdateEventThree.ClearInvocations(ref clearedCount);
            this.FixedUpdateEventFour.ClearInvocations(ref clearedCount);
            this.FixedUpdateEventLast.ClearInvocations(ref clearedCount);
        }

        public void Call(ITimeStep timeStep, ISectorTimeStep sectorTimeStep)
        {
            // Within a step the five sector-step lists run first, in the order base, Two, Three,
            // Four, Last, and then the five plain-step lists in the same order. So a sector-step
            // Last callback still runs before any plain-step callback, and moving a callback
            // between lists changes what it runs after.
            this.SectorFixedUpdateEvent.CallMyEvent(sectorTimeStep);
            this.SectorFixedUpdateEventTwo.CallMyEvent(sectorTimeStep);
            this.SectorFixedUpdateEventThree.CallMyEvent(sectorTimeStep);
            this.SectorFixedUpdateEventFour.CallMyEvent(sectorTimeStep);
            this.SectorFixedUpdateEventLast.CallMyEvent(sectorTimeStep);
            this.FixedUpdateEvent.CallMyEvent(timeStep);
            this.FixedUpdateEventTwo.CallMyEvent(timeStep);
            this.FixedUpdateEventThree.CallMyEvent(timeStep);
            this.FixedUpdateEventFour.CallMyEvent(timeStep);
            this.FixedUpdateEventLast.CallMyEvent(timeStep);
        }

        /// <summary>
        /// The unsuffixed pair targets the first sector-step list, while Two, Three, Four and Last
        /// each target their own. An unregister must use the same suffix and step type as the
        /// register to undo it.
        /// </summary>
        public void RegisterForFixedUpdate(Action<ISectorTimeStep> fn)
        {
            this.SectorFixedUpdateEvent.RegWithEvent(fn);
        }

        public void UnregisterForFixedUpdate(Action<ISectorTimeStep> fn)
        {
            this.SectorFixedUpdateEvent.UnregWithEvent(fn);
        }

        public void RegisterForFixedUpdateTwo(Action<ISectorTimeStep> fn)
        {
            this.SectorFixedUpdateEventTwo.RegWithEvent(fn);
        }

        public void UnregisterForFixedUpdateTwo(Action<ISectorTimeStep> fn)
        {
            this.SectorFixedUpdateEventTwo.UnregWithEvent(fn);
        }

        public void RegisterForFixedUpdateThree(Action<ISectorTimeStep> fn)
        {
            this.SectorFixedUpdateEventThree.RegWithEvent(fn);
        }

        public void UnregisterForFixedUpdateThree(Action<ISectorTimeStep> fn)
        {
            this.SectorFixedUpdateEventThree.UnregWithEvent(fn);
        }

        public void RegisterForFixedUpdateFour(Action<ISectorTimeStep> fn)
        {
            this.SectorFixedUpdateEventFour.RegWithEvent(fn);
        }

        public void UnregisterForFixedUpdateFour(Action<ISectorTimeStep> fn)
        {
            this.SectorFixedUpdateEventFour.UnregWithEvent(fn);
        }

        public void RegisterForFixedUpdateLast(Action<ISectorTimeStep> fn)
        {
            this.SectorFixedUpdateEventLast.RegWithEvent(fn);
        }

        public void UnregisterForFixedUpdateLast(Action<ISectorTimeStep> fn)
        {
            this.SectorFixedUpdateEventLast.UnregWithEvent(fn);
        }

        /// <summary>
        /// The plain-step lists follow the same suffix mapping, and in Call they all run after
        /// every sector-step list.
        /// </summary>
        public void RegisterForFixedUpdate(Action<ITimeStep> fn)
        {
            this.FixedUpdateEvent.RegWithEvent(fn);
        }

        public void UnregisterForFixedUpdate(Action<ITimeStep> fn)
        {
            this.FixedUpdateEvent.UnregWithEvent(fn);
        }

        public void RegisterForFixedUpdateTwo(Action<ITimeStep> fn)
        {
            this.FixedUpdateEventTwo.RegWithEvent(fn);
        }

        public void UnregisterForFixedUpdateTwo(Action<ITimeStep> fn)
        {
            this.FixedUpdateEventTwo.UnregWithEvent(fn);
        }

        public void RegisterForFixedUpdateThree(Action<ITimeStep> fn)
        {
            this.FixedUpdateEventThree.RegWithEvent(fn);
        }

        public void UnregisterForFixedUpdateThree(Action<ITimeStep> fn)
        {
            this.FixedUpdateEventThree.UnregWithEvent(fn);
        }

        public void RegisterForFixedUpdateFour(Action<ITimeStep> fn)
        {
            this.FixedUpdateEventFour.RegWithEvent(fn);
        }

        public void UnregisterForFixedUpdateFour(Action<ITimeStep> fn)
        {
            this.FixedUpdateEventFour.UnregWithEvent(fn);
        }

        public void RegisterForFixedUpdateLast(Action<ITimeStep> fn)
        {
            this.FixedUpdateEventLast.RegWithEvent(fn);
        }

        public void UnregisterForFixedUpdateLast(Action<ITimeStep> fn)
        {
            this.FixedUpdateEventLast.UnregWithEvent(fn);
        }

        /// <summary>
        /// IsAvailableToConstruct is checked first, so it wins if both flags are set, and a change
        /// with neither flag leaves the registration unchanged. Only the first sector-step list is
        /// affected.
        /// </summary>
        public void RegisterOrUnregisterForFixedUpdate(Action<ISectorTimeStep> fn, IBlockStateChange change)
        {
            if (change.IsAvailableToConstruct)
            {
                this.RegisterForFixedUpdate(fn);
            }
            else if (change.IsLostToConstructOrConstructLost)
            {
                this.UnregisterForFixedUpdate(fn);
            }
        }

        /// <summary>
        /// The plain-step variant follows the same rule, on the first plain-step list.
        /// </summary>
        public void RegisterOrUnregisterForFixedUpdate(Action<ITimeStep> fn, IBlockStateChange change)
        {
            if (change.IsAvailableToConstruct)
            {
                this.RegisterForFixedUpdate(fn);
            }
            else if (change.IsLostToConstructOrConstructLost)
            {
                this.UnregisterForFixedUpdate(fn);
            }
        }

        /// <summary>
        /// The lambdas capture this and read the field on each call, so Couple and Decouple act on
        /// whatever list the field holds at that moment; fn is not registered until Couple is
        /// called.
        /// </summary>
        public IEventCoupler FixedUpdate(Action<ISectorTimeStep> fn)
        {
            return new EventCoupler<ISectorTimeStep>(
                f => this.SectorFixedUpdateEvent.RegWithEvent(f),
                f => this.SectorFixedUpdateEvent.UnregWithEvent(f),
                fn
            );
        }

        public IEventCoupler FixedUpdate(Action<ITimeStep> fn)
        {
            return new EventCoupler<ITimeStep>(
                f => this.FixedUpdateEvent.RegWithEvent(f),
                f => this.FixedUpdateEvent.UnregWithEvent(f),
                fn
            );
        }
    }
}
