/*
 * Wraps a callback together with its own add and remove functions, so it can be registered,
 * unregistered or switched by a block state change later. Both functions receive the same stored
 * fn instance, so removal matches what was added.
 */
using System;
using SeltaVel.Core.Timing;

namespace SeltaVel.Common.Scheduling
{
    public class EventCoupler<TStep> : IEventCoupler
    {
        private readonly Action<Action<TStep>> _attach;
        private readonly Action<Action<TStep>> _detach;
        private readonly Action<TStep> _fn;

        public EventCoupler(Action<Action<TStep>> attach, Action<Action<TStep>> detach, Action<TStep> fn)
        {
            _attach = attach;
            _detach = detach;
            _fn = fn;
        }

        public void Couple()
        {
            _attach(_fn);
        }

        public void Decouple()
        {
            _detach(_fn);
        }

        public void Toggle(IBlockStateChange change)
        {
            // If neither flag is set, the registration is left as it is.
            if (change.IsAvailableToConstruct)
            {
                Couple();
            }
            else if (change.IsLostToConstructOrConstructLost)
            {
                Decouple();
            }
        }
    }
}
