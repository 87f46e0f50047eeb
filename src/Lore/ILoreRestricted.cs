using SeltaVel.Modding;

namespace SeltaVel.Common.Lore
{
    /// <summary>
    /// Lore contract exposed to restricted modules: only the allow switch and its toggle.
    /// </summary>
    public interface ILoreRestricted : IRestrictedModuleInterface
    {
        /// <summary>
        /// Do you, or do you not, allow the block to accept lore.
        /// </summary>
        bool AllowLore { get; set; }

        /// <summary>
        /// Flips AllowLore between true and false.
        /// </summary>
        void ToggleLore();
    }
}
