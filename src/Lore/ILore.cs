/*
 * Full lore module contract: the restricted lore interface plus read-only LorePackets, Vector3i
 * MinSize and MaxSize bounds, and a Remove call.
 */
using SeltaVel.Core.Types;
using SeltaVel.Modding;

namespace SeltaVel.Common.Lore
{
    public interface ILore : ILoreRestricted, IRestrictedModuleInterface, IFullModuleInterface
    {
        LorePackets Lore
        {
            get;
        }

        Vector3i MinSize
        {
            get;
        }

        Vector3i MaxSize
        {
            get;
        }

        void Remove(Lore commandLore);
    }
}
