/*
 * Binds the label package manager to Lore, creating each system as a new default Lore whatever id
 * it is given.
 */
using System;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Types;

namespace SeltaVel.Common.Lore
{
    public class LorePackets : PackageManager<Lore>
    {
        public LorePackets( uint uniqueId ) : base( uniqueId )
        {
        }
        
        protected override Lore MakeSystem( Guid id )
        {
            return new Lore();
        }

        protected override Guid GetIdOfSystem( Lore system )
        {
            return new Guid( "5949B0E7-AFDF-49ED-9BF7-86B88932ED4F" ); 
        }
    }
}
