/*
 * Returned by ISchedulerRestricted.FixedUpdate; couples, decouples, or toggles via an
 * IBlockStateChange.
 */
namespace SeltaVel.Common.Scheduling
{
    public interface IEventCoupler
    {
        void Couple();
        void Decouple();
        void Toggle(IBlockStateChange change);
    }
}
