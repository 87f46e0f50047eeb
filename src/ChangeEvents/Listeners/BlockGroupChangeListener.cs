/*
 * Simplest listener: always ready, it records the type it was called with and forwards it to the
 * supplied function, whose returned effect decides whether the group marks it up to date.
 */
using System;

namespace SeltaVel.Common.ChangeEvents.Listeners;

public class BlockGroupChangeListener : BlockGroupChangeAbstract
{
    public Func<ChangeType, ChangeEffect> fnToCall;

    public override bool ReadyToCall => true;

    public override ChangeEffect Call(ChangeType type)
    {
        LastCallType = type;
        return fnToCall(type);
    }

    public BlockGroupChangeListener(object block, Func<ChangeType, ChangeEffect> fn, int blockGroup)
    {
        ReferenceObject = block;
        BlockGroup = blockGroup;
        fnToCall = fn;
    }
}
