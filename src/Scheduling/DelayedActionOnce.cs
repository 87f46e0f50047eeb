/*
 * Queues one-shot actions by an absolute time on the cached real-time clock and runs those that
 * are due. DelayedCallOnce pairs a time with an action and orders by time. DelayedCallerOnlyOnce
 * keeps these calls in a heap behind one lock and pops the due ones when Run is called.
 */
using System;
using SeltaVel.Core.Collections;
using SeltaVel.Core.Timing;
using UnityEngine;

namespace SeltaVel.Common.Scheduling
{
    public class DelayedCallOnce : IComparable<DelayedCallOnce>
    {
        public readonly float callTime;
        public readonly Action action;

        protected DelayedCallOnce(float callTime, Action action)
        {
            this.callTime = callTime;
            this.action = action;
        }

        public static DelayedCallOnce FromCallTime(float callTime, Action action)
        {
            return new DelayedCallOnce(callTime, action);
        }

        public static DelayedCallOnce FromDelay(float delay, Action action)
        {
            // Turns a relative delay into an absolute time on the clock that Run() reads; for
            // example, a delay of 2 at a cached time of 10.5 gives 12.5.
            return new DelayedCallOnce(delay + GameTimer.Instance.RealTimeSinceStartUpCache, action);
        }

        public int CompareTo(DelayedCallOnce other)
        {
            // A reference match gives 0 and a null other sorts before this. Equal call times also
            // compare as 0, so nothing here fixes their run order.
            if (this == other) return 0;

            if (other == null) return 1;

            return callTime.CompareTo(other.callTime);
        }
    }

    public class DelayedCallerOnlyOnce : IDelayedCallerOnlyOnceRestricted
    {
        private readonly IPriorityQueue<DelayedCallOnce> _pq = new BinaryHeap<DelayedCallOnce>();
        private readonly object _lock = new object();

        public void Add(DelayedCallOnce call)
        {
            lock (_lock)
            {
                _pq.Insert(call);
            }
        }

        public void AddFromCallTime(float callTime, Action action)
        {
            lock (_lock)
            {
                _pq.Insert(DelayedCallOnce.FromCallTime(callTime, action));
            }
        }

        public void AddFromDelay(float delay, Action action)
        {
            lock (_lock)
            {
                _pq.Insert(DelayedCallOnce.FromDelay(delay, action));
            }
        }

        /// <summary>
        /// Runs every call due at or before now, earliest first. The call is popped before its
        /// action runs, so an action may add calls, earlier ones too.
        /// </summary>
        public void Run(float now)
        {
            lock (_lock)
            {
                // With calls at 1, 3 and 5 and now at 3, the first two run and the loop stops at
                // 5. The lock is reentrant for the same thread, so an action that adds a call does
                // not deadlock, and a new call due by now runs in this loop.
                while (_pq.Peek(out DelayedCallOnce c) && c.callTime <= now)
                {
                    // If the action throws, its call is already removed and the remaining calls
                    // wait for the next Run.
                    _pq.Pop(out var _);

                    c.action();
                }
            }
        }

        public void Run()
        {
            Run(GameTimer.Instance.RealTimeSinceStartUpCache);
        }

        public void Clear()
        {
            lock (_lock)
            {
                _pq.Clear();
            }
        }
    }
}
