/*
 * Base class for the main construct's modules, all of whose hooks are empty virtuals. It adds
 * pause, unpause and two late link-up hooks on top of the block, part, observation, persistence
 * and byte-data hooks. A subclass passes its construct to the constructor and must implement
 * CleanUp, which CleanUpOnDestroy calls after marking the module inactive. The construct is public
 * to read but only this class writes it, resetting it to default after the Internal cleanup phase.
 * UniqueSetId defaults to 0, which the module collection treats as having no byte data to sync,
 * save or load.
 */
using SeltaVel.Core.Enumerations;
using SeltaVel.Core.Id;
using SeltaVel.Core.JsonPlus;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Modding;

namespace SeltaVel.Common.Modules
{
    public abstract class AbstractMainConstructModule<TConstruct, TBlock, TBlockPart> :
        IMainConstructModule<TConstruct, TBlock, TBlockPart>
    {
        public TConstruct _construct { get; private set; }

#region External Functions

        public virtual void GamePaused()
        {
        }

        public virtual void GameUnPaused()
        {
        }

        public virtual void LinkUpExternallyPriorToBlocksInitialising()
        {
        }

        public virtual void LinkUpExternallyAfterBlocksInitialising()
        {
        }

        public virtual void BlockAdded(TBlock B, Added addType)
        {
        }

        public virtual void BlockRemoved(TBlock B, Removed removeType)
        {
        }

        public virtual void BlockPartAdded(TBlockPart B, Added addType)
        {
        }

        public virtual void BlockPartRemoved(TBlockPart B, Removed removeType)
        {
        }

        public virtual void ObservationStateChanged(ObservationState newState)
        {
        }

        /// <summary>
        /// Deactivates first, then runs the subclass CleanUp. After the External phase the
        /// construct is still set; only the Internal phase clears it.
        /// </summary>
        public void CleanUpOnDestroy(CleanUpPhase phase)
        {
            Active = false;
            CleanUp(phase);
            if (phase == CleanUpPhase.Internal)
                _construct = default;
        }

#endregion

        public bool Active { get; private set; } = true;

        /// <summary>
        /// Public on an abstract class, so in practice only derived constructors can call it.
        /// </summary>
        public AbstractMainConstructModule(TConstruct construct)
        {
            _construct = construct;
        }

        protected abstract void CleanUp(CleanUpPhase phase);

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

        /// <summary>
        ///     Everything componet in the core of the ship has been linked (so you can search for them in the ComponentCoreLinker)
        /// </summary>
        public virtual void EverythingLinkedUp()
        {
        }

        /// <summary>
        ///     Everything has been initilised and setup (and we can start doing complicated stuff that involves other components)
        /// </summary>
        public virtual void AfterEverythingLinkedUp()
        {
        }

#endregion

#region Unique Set IO

        public virtual ulong UniqueSetId => 0;


        /// <summary>
        /// Empty by default. The module collection calls it only for modules whose UniqueSetId is
        /// nonzero, after their byte data has been loaded.
        /// </summary>
        public virtual void ByteDataLoaded()
        {
        }

#endregion
    }
}
