using SeltaVel.Modding;

namespace SeltaVel.Common.MovingParts
{
    /// <summary>
    /// The full moving-parts module of a construct.
    /// </summary>
    public interface IMovingParts : IMovingPartsRestricted, IRestrictedModuleInterface, IFullModuleInterface
    {
    }
}
