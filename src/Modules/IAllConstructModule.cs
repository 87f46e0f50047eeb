/*
 * Declares the callbacks a construct module receives, generic over construct, block and block-part
 * types. Block and block-part additions and removals arrive with an Added or Removed value telling
 * the kind of change. Other members cover observation-state changes, external link-up before and
 * after blocks initialise, cleanup on destroy in CleanUpPhase steps, saving, three load stages
 * ordered around block loading, a byte-data-loaded notice and a read-only UniqueSetId.
 */
using SeltaVel.Core.Enumerations;
using SeltaVel.Core.Id;
using SeltaVel.Core.JsonPlus;
using SeltaVel.Modding;

namespace SeltaVel.Common.Modules
{
    public interface IAllConstructModule<TConstruct, TBlock, TBlockPart> : IFullModuleInterface, IRestrictedModuleInterface, IAll
    {
        void BlockAdded(TBlock block, Added addType);

        void BlockRemoved(TBlock block, Removed removeType);

        void BlockPartAdded(TBlockPart blockPart, Added addType);

        void BlockPartRemoved(TBlockPart blockPart, Removed removeType);

        void ObservationStateChanged(ObservationState newState);

        void LinkUpExternallyPriorToBlocksInitialising();

        void LinkUpExternallyAfterBlocksInitialising();

        void CleanUpOnDestroy(CleanUpPhase phase);

        void Save(MiscDataSerialisation serialiser);

        void LoadPrivatePriorToBlocks(MiscDataSerialisation serialiser, ConfigurationManagerComponentLinker linker);

        void LoadPublicPriorToBlocks(MiscDataSerialisation serialiser, ConfigurationManagerComponentLinker linker);

        void LoadPublicAfterBlocks(MiscDataSerialisation serialiser, ConfigurationManagerComponentLinker linker);

        ulong UniqueSetId { get; }

        void ByteDataLoaded();
    }
}
