/*
 * Provides a flag-overlap test for VisibilityFlags and an abstract per-construct module that owns
 * that construct's lore collection. The module keeps the labels in a LorePackets instance and
 * exposes one switch that turns all lore on or off. It passes removal straight to that collection,
 * and concrete subclasses must supply the size bounds.
 */
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Timing;
using SeltaVel.Core.Types;
using SeltaVel.Modding;

namespace SeltaVel.Common.Lore
{
    public static class VisibilityFlagsHelp
    {
        public static bool CheckFlag(VisibilityFlags us, VisibilityFlags toCheck)
        {
            // True when the two values share at least one bit, not only when every bit of toCheck
            // is set.
            return (us & toCheck) != VisibilityFlags.None;
        }
    }

    public abstract class ConstructableLore<TConstruct, TBlock, TPart> : Modules.AbstractAllConstructModule<TConstruct, TBlock, TPart>, ILore, ILoreRestricted, IRestrictedModuleInterface, IFullModuleInterface
    {
        public LorePackets                  Lore       { get; set; } = new LorePackets( 2000 );
        public  bool              AllowLore  { get; set; } = true;
        public override ulong UniqueSetId
        {
            get { return 17456112; }
        }
        protected ConstructableLore( TConstruct construct ) : base( construct )
        {
            
        }

        public void ToggleLore()
        {
            AllowLore = !AllowLore;
        }

        public void Remove( Lore commandLore )
        {
            Lore.RemovePackage( commandLore );
        }


        protected override void CleanUp(Modules.CleanUpPhase phase)
        {
            if (phase == Modules.CleanUpPhase.Internal)
            {
                
            }
        }

        public abstract Vector3i MinSize { get; }
        public abstract Vector3i  MaxSize { get; }
    }
}
