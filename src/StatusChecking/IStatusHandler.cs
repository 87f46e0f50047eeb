/*
 * Registry of ICheckState instances, with register and unregister only.
 */
namespace SeltaVel.Common.StatusChecking
{
    public interface IStatusHandler
    {
        void RegisterCheckableBlock(ICheckState toAdd);
        void UnregisterCheckableBlock(ICheckState toRemove);
    }
}
