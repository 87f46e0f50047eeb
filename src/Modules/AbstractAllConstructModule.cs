/*
 * Gives a construct module empty default hooks for blocks, parts, observation, link-up,
 * persistence and byte data, so a subclass overrides only the hooks it needs and must supply only
 * CleanUp. The construct passed to the constructor is kept until CleanUpOnDestroy is called with
 * the Internal phase, which resets it to default.
 */
using SeltaVel.Core.Enumerations;
using SeltaVel.Core.Id;
using SeltaVel.Core.JsonPlus;
using SeltaVel.Modding;

namespace SeltaVel.Common.Modules
{
    public abstract class AbstractAllConstructModule<TConstruct, TBlock, TBlockPart> :
        IAllConstructModule<TConstruct, TBlock, TBlockPart>
    {

#region External Functions

        public virtual void LinkUpExternallyPriorToBlocksInitialising()
        {
        }

        public virtual void LinkUpExternallyAfterBlocksInitialising()
        {
        }

        public virtual void BlockAdded(TBlock block, Added addType)
        {
        }

        public virtual void BlockRemoved(TBlock block, Removed removeType)
        {
        }


        public virtual void BlockPartAdded(TBlockPart blockPart, Added addType)
        {
        }

        public virtual void BlockPartRemoved(TBlockPart blockPart, Removed removeType)
        {
        }


        public virtual void ObservationStateChanged(ObservationState newState)
        {
        }

        /// <summary>
        /// Active is cleared before CleanUp runs, so the module already reports itself inactive in
        /// both phases. The construct survives the External phase and is dropped only after the
        /// Internal one.
        /// </summary>
        public void CleanUpOnDestroy(CleanUpPhase phase)
        {
            Active = false;
            CleanUp(phase);

            if (phase == CleanUpPhase.Internal)
                _construct = default;
        }

#endregion

#region Basic Requirements

        /// <summary>
        /// Starts true and is set false only by CleanUpOnDestroy; nothing here sets it back.
        /// </summary>
        public bool Active { get; private set; } = true;

        protected TConstruct _construct { get; private set; }


        protected AbstractAllConstructModule(TConstruct construct)
        {
            _construct = construct;
        }

        /// <summary>
        /// The only member a subclass must implement. CleanUpOnDestroy calls it with the phase
        /// passed straight through and with Active already false.
        /// </summary>
        protected abstract void CleanUp(CleanUpPhase phase);

#endregion

#region Pass on to internal sub modules

        //Private Persistence

        public virtual void Save(MiscDataSerialisation serialiser)
        {
        }

        public virtual void LoadPrivatePriorToBlocks(MiscDataSerialisation serialiser,
            ConfigurationManagerComponentLinker linker)
        {
        }

        //Public Persistence

        public virtual void LoadPublicPriorToBlocks(MiscDataSerialisation serialiser, ConfigurationManagerComponentLinker linker)
        {
        }

        public virtual void LoadPublicAfterBlocks(MiscDataSerialisation serialiser, ConfigurationManagerComponentLinker linker)
        {
        }

#endregion

#region Unique Set IO

        public virtual ulong UniqueSetId => 0;


        public virtual void ByteDataLoaded() { 
            
        }

#endregion

    }
}
