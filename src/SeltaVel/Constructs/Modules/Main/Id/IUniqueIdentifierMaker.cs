using SeltaVel.Modding;

namespace SeltaVel.Constructs.Modules.Main.Id
{
    /// <summary>
    /// Hands out unique ids.
    /// </summary>
    public interface IUniqueIdentifierMakerRestricted : IRestrictedModuleInterface
    {
        /// <summary>
        /// Each call returns a new id.
        /// </summary>
        int CheckOutANewUniqueId();
    }

    /// <summary>
    /// Full id maker, which can also set the last id used.
    /// </summary>
    public interface IUniqueIdentifierMaker : IUniqueIdentifierMakerRestricted, IRestrictedModuleInterface, IFullModuleInterface
    {
        /// <summary>
        /// Sets the value as if the Unique Id were last used
        /// </summary>
        void SetTheLastUniqueId(int i);
    }
}
