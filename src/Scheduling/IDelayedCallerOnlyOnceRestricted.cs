/*
 * Queues one-off calls as DelayedCallOnce objects or as Actions keyed by call time or delay.
 */
using System;

namespace SeltaVel.Common.Scheduling
{
    public interface IDelayedCallerOnlyOnceRestricted
    {
        void Add(DelayedCallOnce call);
        void AddFromCallTime(float callTime, Action action);
        void AddFromDelay(float delay, Action action);
    }
}
