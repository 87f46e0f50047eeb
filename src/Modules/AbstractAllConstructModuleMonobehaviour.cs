/*
 * Offers the same empty module hooks and two-phase cleanup as the plain construct module base, but
 * as a Unity MonoBehaviour. Unity creates components itself rather than through a constructor, so
 * the construct is supplied by Setup instead, and _construct stays default until Setup is called.
 * CleanUpOnDestroy marks the module inactive, runs the subclass CleanUp, and resets the construct
 * only in the Internal phase.
 */
using UnityEngine;
using SeltaVel.Core.Enumerations;
using SeltaVel.Core.Id;
using SeltaVel.Core.JsonPlus;
using SeltaVel.Modding;

namespace SeltaVel.Common.Modules
{
    public abstract class AbstractAllConstructModuleMonobehaviour<TConstruct, TBlock, TBlockPart> : MonoBehaviour,
        IAllConstructModule<TConstruct, TBlock, TBlockPart>
    {
        protected TConstruct _construct { get; private set; }

        /// <summary>
        /// Virtual so a subclass can extend setup; an override that skips base.Setup leaves
        /// _construct at default.
        /// </summary>
        public virtual void Setup(TConstruct construct)
        {
            _construct = construct;
        }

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
        /// Order matters here. Active goes false before CleanUp, and the construct is cleared only
        /// after the Internal-phase CleanUp has run, so both phases can still reach it.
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
        /// True from creation, even before Setup; only CleanUpOnDestroy sets it false.
        /// </summary>
        public bool Active { get; private set; } = true;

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


        public virtual void ByteDataLoaded()
        {
        }

#endregion
    }
}
