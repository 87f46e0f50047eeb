/*
 * MonoBehaviour form of the main construct module base, with the same empty virtual hooks for
 * pausing, link-up stages, block and part changes, observation, persistence and byte data; only
 * CleanUp is left for subclasses. Unity builds components without calling a constructor, so the
 * construct arrives through Setup and is default until then. CleanUpOnDestroy turns the module
 * inactive, runs CleanUp for the given phase, and forgets the construct after the Internal phase.
 */
using SeltaVel.Core.Enumerations;
using SeltaVel.Core.Id;
using SeltaVel.Core.JsonPlus;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Modding;
using UnityEngine;

namespace SeltaVel.Common.Modules
{
    public abstract class AbstractMainConstructModuleMonobehaviour<TConstruct, TBlock, TBlockPart> : MonoBehaviour,
        IMainConstructModule<TConstruct, TBlock, TBlockPart>
    {
        public TConstruct _construct { get; private set; }

        /// <summary>
        /// Any hook that runs before this call sees _construct as default.
        /// </summary>
        public virtual void Setup(TConstruct construct)
        {
            _construct = construct;
        }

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
        /// Cleanup order is fixed: the module becomes inactive first, then the subclass CleanUp
        /// runs, and only for the Internal phase is the construct then reset.
        /// </summary>
        public void CleanUpOnDestroy(CleanUpPhase phase)
        {
            Active = false;
            CleanUp(phase);
            if (phase == CleanUpPhase.Internal)
                _construct = default;
        }

#endregion

        /// <summary>
        /// Starts true, even before Setup, and only CleanUpOnDestroy sets it false.
        /// </summary>
        public bool Active { get; private set; } = true;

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

        /// <summary>
        /// A nonzero value makes the module collection include this module in byte-data sync, save
        /// and load; 0 keeps it out.
        /// </summary>
        public virtual ulong UniqueSetId => 0;


        public virtual void ByteDataLoaded()
        {
        }

#endregion
    }
}
