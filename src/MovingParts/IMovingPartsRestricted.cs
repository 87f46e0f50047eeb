/*
 * Restricted module calls to register or unregister an IMovingPart, plus RegUnRegPart, which takes
 * an IBlockStateChange alongside the part.
 */
using SeltaVel.Modding;

namespace SeltaVel.Common.MovingParts
{
    public interface IMovingPartsRestricted : IRestrictedModuleInterface
    {
        void RegisterMovingPart(Axes.Parts.IMovingPart identifier);

        void UnregisterMovingPart(Axes.Parts.IMovingPart identifier);

        void RegUnRegPart(Axes.Parts.IMovingPart movingPart, IBlockStateChange change);
    }
}
