/*
 * Holds Action<T> entries with int priorities; Add, Remove and Toggle take an action and priority,
 * Call takes one T.
 */
using System;

namespace SeltaVel.Common.Scheduling
{
    public interface IPriorityCaller<T>
    {
        void Add(Action<T> action, int priority);
        void Remove(Action<T> action, int priority);

        void Toggle(IBlockStateChange change, Action<T> action, int priority);

        void Call(T arg);

        void Clear();
    }
}
