/*
 * Tracks changes for one block group as four counters, one per change type, with two lists of
 * listeners. Each listener stores the counter values it has last handled. UpdateOutOfDateListeners
 * compares those with the group's counters and calls each lagging listener with a flag set of the
 * types it missed. First-pass listeners run before second-pass ones. A listener's stored values
 * advance only when it reports CompletelyUpToDate. Listeners that ask for a second call are called
 * again, after both passes, with their last type.
 */
using System.Collections.Generic;
using SeltaVel.Common.ChangeEvents.Listeners;
using SeltaVel.Core.Help;

namespace SeltaVel.Common.ChangeEvents.Groups;

public class BlockGroupChange
{
    public void CleanUp()
    {
        _listeners = _listeners.DestroyList();
        _listenersSecondPass = _listenersSecondPass.DestroyList();
        _listenersWeJustCalled = _listenersWeJustCalled.DestroyList();
    }

    private List<IBlockGroupChangeListener> _listeners = new();
    private List<IBlockGroupChangeListener> _listenersSecondPass = new();
    /// <summary>
    /// Dirty flag, set by any change or new listener. An update clears it first, and any listener
    /// left behind sets it again, so clean groups return at once.
    /// </summary>
    private bool _allUpToDate = true;

    //The current state information
    private int _group { get; }
    private ulong _iterationPermanentAdd { get; set; }
    private ulong _iterationPermanentRemove { get; set; }
    private ulong _iterationTemporaryAdd { get; set; }
    private ulong _iterationTemporaryRemove { get; set; }

    //Used to store updates we have just made and to autocall them if necessary
    private List<IBlockGroupChangeListener> _listenersWeJustCalled = new();

    public BlockGroupChange(int group)
    {
        // Counters start at 1, so a listener whose stored values are still 0 lags on all four
        // types and gets a first call with every flag.
        _iterationPermanentAdd = 1uL;
        _iterationPermanentRemove = 1uL;
        _iterationTemporaryAdd = 1uL;
        _iterationTemporaryRemove = 1uL;

        _group = group;
    }

    public bool GetAllUpToDateForTesting()
    {
        return _allUpToDate;
    }

    public void ChangeMade(ChangeType type)
    {
        // A value matching none of these cases, such as None or a combination of flags, bumps no
        // counter but still marks the group dirty.
        switch (type)
        {
            case ChangeType.PermanentAdd:
                _iterationPermanentAdd += 1uL;
                break;
            case ChangeType.PermanentRemove:
                _iterationPermanentRemove += 1uL;
                break;
            case ChangeType.TemporaryAdd:
                _iterationTemporaryAdd += 1uL;
                break;
            case ChangeType.TemporaryRemove:
                _iterationTemporaryRemove += 1uL;
                break;
        }

        _allUpToDate = false;
    }

    public bool RemoveListener(object block)
    {
        // Only the first listener with the same reference is removed, searching the first-pass
        // list before the second; false if neither holds it.
        for (var i = 0; i < _listeners.Count; i++)
            if (_listeners[i].ReferenceObject == block)
            {
                _listeners.RemoveAt(i);
                return true;
            }

        for (var i = 0; i < _listenersSecondPass.Count; i++)
            if (_listenersSecondPass[i].ReferenceObject == block)
            {
                _listenersSecondPass.RemoveAt(i);
                return true;
            }

        return false;
    }

    public void AddListener(IBlockGroupChangeListener listener, bool secondPass)
    {
        if (secondPass)
            _listenersSecondPass.Add(listener);
        else
            _listeners.Add(listener);
        _allUpToDate = false;
    }

    public void UpdateOutOfDateListeners()
    {
        if (_allUpToDate) return;

        _listenersWeJustCalled.Clear();
        _allUpToDate = true;

        UpdateThese(_listeners);
        UpdateThese(_listenersSecondPass);

        // The second calls reuse each listener's last type and ignore the returned effect.
        foreach (var listenersWeJustCalled in _listenersWeJustCalled)
            listenersWeJustCalled.Call(listenersWeJustCalled.LastCallType);

        _listenersWeJustCalled.Clear();
    }


    private void UpdateThese(List<IBlockGroupChangeListener> listeners)
    {
        for (var i = 0; i < listeners.Count; i++)
        {
            var type = ChangeType.None;
            var blockGroupChangeListener = listeners[i];
            // Example: group counters PermanentAdd 3, TemporaryRemove 2, others 1; a listener
            // storing 2,1,1,1 gets PermanentAdd | TemporaryRemove.
            if (blockGroupChangeListener.CurrentIterationPermanentAdd < _iterationPermanentAdd)
                type |= ChangeType.PermanentAdd;

            if (blockGroupChangeListener.CurrentIterationPermanentRemove < _iterationPermanentRemove)
                type |= ChangeType.PermanentRemove;

            if (blockGroupChangeListener.CurrentIterationTemporaryAdd < _iterationTemporaryAdd)
                type |= ChangeType.TemporaryAdd;

            if (blockGroupChangeListener.CurrentIterationTemporaryRemove < _iterationTemporaryRemove)
                type |= ChangeType.TemporaryRemove;

            if (type != ChangeType.None)
            {
                if (blockGroupChangeListener.ReadyToCall)
                {
                    // Counters are captured before the call, so any change the call itself reports
                    // stays ahead of the stored values and is handled next update.
                    var permanentAdd = _iterationPermanentAdd;
                    var permanentRemove = _iterationPermanentRemove;
                    var temporaryAdd = _iterationTemporaryAdd;
                    var temporaryRemove = _iterationTemporaryRemove;
                    var changeEffect = blockGroupChangeListener.Call(type);
                    // Queued for a second call whatever effect the first call returns.
                    if (blockGroupChangeListener.RequiresASecondCall) _listenersWeJustCalled.Add(blockGroupChangeListener);

                    // For any other effect, the stored values stay behind but the group is not
                    // marked dirty again, so the retry waits for the next change or new listener.
                    switch (changeEffect)
                    {
                        case ChangeEffect.CompletelyUpToDate:
                            blockGroupChangeListener.CurrentIterationPermanentAdd = permanentAdd;
                            blockGroupChangeListener.CurrentIterationPermanentRemove = permanentRemove;
                            blockGroupChangeListener.CurrentIterationTemporaryAdd = temporaryAdd;
                            blockGroupChangeListener.CurrentIterationTemporaryRemove = temporaryRemove;
                            break;
                        case ChangeEffect.CallAgainLater:
                            _allUpToDate = false;
                            break;
                    }
                }
                else
                {
                    // A listener that is not ready keeps the group dirty, so it is polled again
                    // next update.
                    _allUpToDate = false;
                }
            }
        }
    }
}
