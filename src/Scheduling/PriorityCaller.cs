/*
 * Keeps one multicast delegate per priority level and calls the levels by ascending index, so
 * priority 0 runs first. Toggle adds or removes an action according to a block state change.
 */
using System;

namespace SeltaVel.Common.Scheduling
{
    public class PriorityCaller<T> : IPriorityCaller<T>
    {
        private readonly Action<T>[] _array;

        public PriorityCaller(int priorityLevels)
        {
            _array = new Action<T>[priorityLevels];
        }

        public void Add(Action<T> action, int priority)
        {
            // Priority must be from 0 to priorityLevels - 1, or the array access throws; adding
            // the same action twice makes it run twice.
            _array[priority] += action;
        }

        public void Remove(Action<T> action, int priority)
        {
            _array[priority] -= action;
        }

        public void Toggle(IBlockStateChange change, Action<T> action, int priority)
        {
            if (change.IsAvailableToConstruct) Add(action, priority);
            else if (change.IsLostToConstructOrConstructLost) Remove(action, priority);
        }

        public void Call(T arg)
        {
            // With 3 levels, A at 2 and B at 0, B runs and then A. Slots that are empty or emptied
            // are null and are skipped.
            foreach (Action<T> action in _array)
            {
                action?.Invoke(arg);
            }
        }

        public void Clear()
        {
            for (int i = 0; i < _array.Length; i++)
            {
                _array[i] = null;
            }
        }
    }
}
