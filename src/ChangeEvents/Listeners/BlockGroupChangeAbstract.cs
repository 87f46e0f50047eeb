/*
 * Base for change listeners. It holds the counter values a listener has last handled, its block
 * group and the object used to find it for removal; subclasses supply the call and the readiness
 * check.
 */
namespace SeltaVel.Common.ChangeEvents.Listeners;

public abstract class BlockGroupChangeAbstract : IBlockGroupChangeListener
{
    public abstract ChangeEffect Call(ChangeType Type);

    public abstract bool ReadyToCall { get; }

    public object ReferenceObject { get; protected set; }
    public ulong CurrentIterationPermanentAdd { get; set; }
    public ulong CurrentIterationPermanentRemove { get; set; }
    public ulong CurrentIterationTemporaryAdd { get; set; }
    public ulong CurrentIterationTemporaryRemove { get; set; }
    public int BlockGroup { get; protected set; }
    public bool RequiresASecondCall { get; set; }
    public ChangeType LastCallType { get; protected set; }
}
