/*
 * Tracks changes for one construct per block group and runs once per frame as a job in the pool's
 * last phase. Code reports changes through ChangeMade or ChangeMadeToAll, which bump counters in
 * the BlockGroupChange for that group. Listeners register through AddListener, which creates a
 * group's entry on first use. Perform, the job's entry point, brings lagging listeners up to date.
 * Group -1 acts as an aggregate: a change to any specific group is also recorded in -1 and handed
 * to FlowUp. While the module is not Active, the public methods do nothing.
 */
using System.Collections.Generic;
using SeltaVel.Common.ChangeEvents.Groups;
using SeltaVel.Common.ChangeEvents.Listeners;
using SeltaVel.Common.Modules;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Threading.Pools;
using SeltaVel.Core.Timing;
using SeltaVel.Profiling;

namespace SeltaVel.Common.ChangeEvents;

public abstract class ChangeEventsBase<TConstruct, TBlock, TBlockPart> :
    AbstractAllConstructModule<TConstruct, TBlock, TBlockPart>, IChangeEvents, IChangeEventsRestricted, IThreadTask
{
    public virtual bool HasToBeFinishedAtTheEndOfThePhase => false;
    public virtual bool HasToBeFinishedAtTheEndOfTheFrame => false;

    protected abstract void FlowUp(ChangeType type, int blockGroup);
    private readonly JoinedLatch _joined = new();
    /// <summary>
    /// Block group id to its tracker. Only AddListener creates entries, so changes to a group with
    /// no listener ever added are dropped.
    /// </summary>
    private Dictionary<int, BlockGroupChange> D = new();

    protected ChangeEventsBase(TConstruct C) : base(C)
    {
    }

    public override void LinkUpExternallyAfterBlocksInitialising()
    {
        base.LinkUpExternallyAfterBlocksInitialising();
        // Registered here and removed again in the External cleanup phase.
        Pool.LastPhase.AddJob(this);
    }

    public BlockGroupChange GetChangeGroupForTesting(int i)
    {
        return D[i];
    }

    protected override void CleanUp(CleanUpPhase phase)
    {
        if (phase == CleanUpPhase.External)
        {
            Pool.LastPhase.RemoveJob(this);
        }
        else if (phase == CleanUpPhase.Internal)
        {
            // Releases each group's listener lists before dropping the dictionary.
            foreach (var blockGroupChange in D.Values) blockGroupChange.CleanUp();

            D.Clear();
            D = null;
        }
    }

    public void Perform(ITimeStep dt)
    {
        // Returns early when the latch refuses entry; the finally releases it even if the update
        // throws, so one failure does not block later runs.
        if (!_joined.NotJoinedThenJoin()) return;

        try
        {
            RunUpdate(dt);
        }
        finally
        {
            _joined.Finished();
        }
    }

    protected void RunUpdate(ITimeStep dt)
    {
        if (!Active) return;

        // A profiling sample is taken only while profiling is active, and Finish is then called
        // with the same count.
        var count = P.Active ? AbstractModule<ChangeEventsProfile>.Instance.Run.Start() : 0;
        foreach (var blockGroupChange in D.Values) blockGroupChange.UpdateOutOfDateListeners();

        if (P.Active) AbstractModule<ChangeEventsProfile>.Instance.Run.Finish(count);
    }

    /// <summary>
    /// Bumps every existing group including -1, but calls no FlowUp.
    /// </summary>
    public void ChangeMadeToAll(ChangeType type)
    {
        if (!Active) return;

        foreach (var keyValuePair in D) keyValuePair.Value.ChangeMade(type);
    }

    /// <summary>
    /// Example: ChangeMade(PermanentAdd, 5) bumps group 5, then group -1, then calls
    /// FlowUp(PermanentAdd, 5); ChangeMade(PermanentAdd, -1) bumps only -1 and stops.
    /// </summary>
    public void ChangeMade(ChangeType type, int blockGroup)
    {
        if (!Active) return;

        _ChangeMade(type, blockGroup);
        if (blockGroup == -1) return;

        _ChangeMade(type, -1);
        FlowUp(type, blockGroup);
    }

    private void _ChangeMade(ChangeType type, int blockGroup)
    {
        // A group with no entry is ignored silently.
        if (D.TryGetValue(blockGroup, out var blockGroupChange))
            blockGroupChange.ChangeMade(type);
    }

    public void AddListener(IBlockGroupChangeListener listener, bool secondPass = false)
    {
        if (!Active) return;

        if (D.TryGetValue(listener.BlockGroup, out var blockGroupChange))
        {
            blockGroupChange.AddListener(listener, secondPass);
        }
        else
        {
            BlockGroupChange newBlockGroupChange = new(listener.BlockGroup);
            newBlockGroupChange.AddListener(listener, secondPass);
            D[listener.BlockGroup] = newBlockGroupChange;
        }
    }

    public bool RemoveListener(object block, int blockGroup)
    {
        // While inactive this reports success without searching; an unknown group is logged and
        // reported as false.
        if (!Active) return true;

        if (D.TryGetValue(blockGroup, out var blockGroupChange))
            return blockGroupChange.RemoveListener(block);

        AdvLogger.Log(LogPriority.Error,
            $"we should not be here... we ({block}) tried to get the collection of block listeners for group {blockGroup} and failed. This data should have been created by us and should still exist.",
            LogOptions.UnrepeatableCodeFlawInReleasedGame);
        return false;
    }
}
