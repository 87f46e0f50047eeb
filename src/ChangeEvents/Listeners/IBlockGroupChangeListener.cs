/*
 * Declares a listener tied to one block group and a reference object. It receives Call with a
 * ChangeType, reports whether it is ready and whether it needs a second call, and stores the last
 * call type.
 */
namespace SeltaVel.Common.ChangeEvents.Listeners
{
    public interface IBlockGroupChangeListener
    {
        bool RequiresASecondCall { get; }

	    object ReferenceObject { get; }

	    /// <summary>
	    /// There is one ulong iteration counter for each of the four ChangeType bits.
	    /// </summary>
	    ulong CurrentIterationPermanentAdd { get; set; }

	    ulong CurrentIterationPermanentRemove { get; set; }

	    ulong CurrentIterationTemporaryAdd { get; set; }

	    ulong CurrentIterationTemporaryRemove { get; set; }

	    int BlockGroup { get; }

        ChangeEffect Call(ChangeType type);

        bool ReadyToCall { get; }

        ChangeType LastCallType { get; }
    }
}
