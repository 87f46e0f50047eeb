/*
 * Listener gated by the game timer's cached real time. It becomes ready once the first delay after
 * construction has passed, and after each call only once DelayBetweenUpdates has passed again.
 * While it is not ready, its group stays dirty and keeps polling it.
 */
using System;
using SeltaVel.Core.Timing;
using SeltaVel.Modding;

namespace SeltaVel.Common.ChangeEvents.Listeners;

public class BlockGroupChangeListenerWithDelayAndUpdatePeriod : BlockGroupChangeAbstract
{
    private readonly Func<ChangeType, ChangeEffect> _fnToCall;
    private float _nextCallTime;
    public float DelayBetweenUpdates;

    public override bool ReadyToCall => _nextCallTime <= TimeNow;

    private float TimeNow => GameTimer.Instance.RealTimeSinceStartUpCache;

    public override ChangeEffect Call(ChangeType type)
    {
        LastCallType = type;
        // The next ready time is set from the call's start. Example: delay 1, called at 12.5, so
        // it is ready again from 13.5.
        _nextCallTime = TimeNow + DelayBetweenUpdates;
        return _fnToCall(type);
    }

    public BlockGroupChangeListenerWithDelayAndUpdatePeriod(object anyObject, Func<ChangeType, ChangeEffect> fn,
        int blockGroup,
        float delayBeforeFirstUpdate, float delayBetweenUpdates)
    {
        ReferenceObject = anyObject;
        BlockGroup = blockGroup;
        _nextCallTime = TimeNow + delayBeforeFirstUpdate;
        DelayBetweenUpdates = delayBetweenUpdates;
        _fnToCall = fn;
    }

    public BlockGroupChangeListenerWithDelayAndUpdatePeriod(object anyObject, Func<ChangeType, ChangeEffect> fn,
        Guid blockGroupGuid,
        float delayBeforeFirstUpdate, float delayBetweenUpdates)
    {
        // Resolves the group's guid to its runtime id; the second result is discarded.
        int group = Configured.i.ItemGroups.FindTheRuntimeId(blockGroupGuid, out _);
        ReferenceObject = anyObject;
        BlockGroup = group;
        _nextCallTime = TimeNow + delayBeforeFirstUpdate;
        DelayBetweenUpdates = delayBetweenUpdates;
        _fnToCall = fn;
    }
}
