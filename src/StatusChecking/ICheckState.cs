/*
 * One method through which a checkable block reports its state to an IStatusUpdate.
 */
namespace SeltaVel.Common.StatusChecking
{
    public interface ICheckState
    {
        void CheckStatus(IStatusUpdate updater);
    }
}
