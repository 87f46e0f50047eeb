/*
 * Holds the main construct's modules in a typed dictionary and forwards each lifecycle event to
 * every stored module in turn, in the dictionary's enumeration order and with no filtering. Pause,
 * block and part changes, observation changes and saving are plain loops. The link-up, load and
 * after-link-up passes are also timed by a profiler when profiling is active. Destruction runs two
 * full passes, External then Internal, before emptying the base class's lookup tables. Byte-data
 * save, load and sync consider only modules with a nonzero UniqueSetId, and loading ends by
 * notifying those modules.
 */
using System;
using System.Linq;
using SeltaVel.Core.Collections;
using SeltaVel.Core.Enumerations;
using SeltaVel.Core.Id;
using SeltaVel.Core.JsonPlus;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Modding;
using SeltaVel.PlayerProfiles;
using SeltaVel.Profiling;
using SeltaVel.Profiling.ForgottenShores.SubCollections;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Common.Modules
{
    /// <summary>
    ///     A collection of odd constructs for a construct
    /// </summary>
    public class MainConstructExtraTypes<TConstruct, TBlock, TBlockPart> :
        DictionaryOfTypedTypesWithConstructor2<
            IMainConstructModule<TConstruct, TBlock, TBlockPart>,
            IFullModuleInterface,
            IRestrictedModuleInterface
        >
    {
        public void GamePaused()
        {
            // Calls are not guarded, so an exception from one module propagates and the remaining
            // modules are not called; only CleanUpOnDestroy catches per module.
            foreach (var pair in _dictionary)
            {
                pair.Value.GamePaused();
            }
        }

        public void GameUnPaused()
        {
            foreach (var pair in _dictionary)
            {
                pair.Value.GameUnPaused();
            }
        }

        /// <summary>
        /// Each block addition is forwarded with its add type unchanged; the collection itself
        /// keeps no record of blocks.
        /// </summary>
        public void BlockAdded(TBlock B, Added addType)
        {
            foreach (var pair in _dictionary)
            {
                pair.Value.BlockAdded(B, addType);
            }
        }

        public void BlockPartAdded(TBlockPart P, Added addType)
        {
            foreach (var pair in _dictionary)
            {
                pair.Value.BlockPartAdded(P, addType);
            }
        }

        public void BlockRemoved(TBlock B, Removed removeType)
        {
            foreach (var pair in _dictionary)
            {
                pair.Value.BlockRemoved(B, removeType);
            }
        }

        public void BlockPartRemoved(TBlockPart P, Removed removeType)
        {
            foreach (var pair in _dictionary)
            {
                pair.Value.BlockPartRemoved(P, removeType);
            }
        }

#region Get Link

        public void LinkUpExternallyPriorToBlocksInitialising()
        {
            // Profiling is checked separately at start and at finish, so the timer wraps the whole
            // loop over all modules rather than each module.
            if (SeltaVel.Profiling.P.Active) AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Start();
            foreach (var pair in _dictionary)
            {
                pair.Value.LinkUpExternallyPriorToBlocksInitialising();
            }

            if (SeltaVel.Profiling.P.Active) AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Finish(-1);
        }

        public void LinkUpExternallyAfterBlocksInitialising()
        {
            if (SeltaVel.Profiling.P.Active) AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Start();
            foreach (var pair in _dictionary)
            {
                pair.Value.LinkUpExternallyAfterBlocksInitialising();
            }

            if (SeltaVel.Profiling.P.Active) AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Finish(-1);
        }

#endregion

        /// <summary>
        /// Every module gets the External phase before any module gets the Internal phase, so a
        /// module can still detach from others while all of them keep their construct reference.
        /// </summary>
        public void CleanUpOnDestroy()
        {
            //Do this in two phase
            //First all the modules identify irregularities and, if needed, cleanly remove themselves from other blocks
            foreach (var pair in _dictionary)
            {
                // Each call is caught and logged, so one failing module does not stop the others
                // from getting the phase.
                try
                {
                    pair.Value.CleanUpOnDestroy(CleanUpPhase.External);
                }
                catch (Exception ex)
                {
                    // A null module throws inside the try, and the log then shows [NULL] instead
                    // of failing while building the message.
                    AdvLogger.LogException("Unhandled exception in CleanUpOnDestroy(External) of " + (pair.Value?.ToString() ?? "[NULL]"), ex,
                        LogOptions.Internal | LogOptions.Daily);
                }
            }

            //Then we nuke everything and go home
            foreach (var pair in _dictionary)
            {
                try
                {
                    pair.Value.CleanUpOnDestroy(CleanUpPhase.Internal);
                }
                catch (Exception ex)
                {
                    AdvLogger.LogException("Unhandled exception in CleanUpOnDestroy(Internal) of " + (pair.Value?.ToString() ?? "[NULL]"), ex,
                        LogOptions.Internal | LogOptions.Daily);
                }
            }

            // Clearing waits until both passes are done, since each pass enumerates _dictionary
            // and changing it mid-loop would throw.
            _dictionary.Clear();
            _dictionaryInterface.Clear();
            _dictionaryOfInterfaceLow.Clear();
        }

        /// <summary>
        ///     The observation state changed, usually called if the ship is toggled from unobserved
        ///     to observed or back again
        /// </summary>
        /// <param name="state"></param>
        public void ObservationStateChanged(ObservationState state)
        {
            foreach (var pair in _dictionary)
            {
                pair.Value.ObservationStateChanged(state);
            }
        }

#region Private Persistence

        /// <summary>
        /// Runs before blocks are loaded; the same serialiser and linker are handed to every module
        /// in turn.
        /// </summary>
        public void LoadPrivatePriorToBlocks(MiscDataSerialisation serialiser, ConfigurationManagerComponentLinker linker)
        {
            if (SeltaVel.Profiling.P.Active) AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Start();
            foreach (var pair in _dictionary)
            {
                pair.Value.LoadPrivatePriorToBlocks(serialiser, linker);
            }

            if (SeltaVel.Profiling.P.Active) AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Finish(-1);
        }

#endregion

#region Public Persistence

        public void LoadPublicPriorToBlocks(MiscDataSerialisation serialiser, ConfigurationManagerComponentLinker linker)
        {
            if (SeltaVel.Profiling.P.Active) AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Start();
            foreach (var pair in _dictionary)
            {
                pair.Value.LoadPublicPriorToBlocks(serialiser, linker);
            }

            if (SeltaVel.Profiling.P.Active) AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Finish(-1);
        }

        public void LoadPublicAfterBlocks(MiscDataSerialisation serialiser, ConfigurationManagerComponentLinker linker)
        {
            if (SeltaVel.Profiling.P.Active) AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Start();
            foreach (var pair in _dictionary)
            {
                pair.Value.LoadPublicAfterBlocks(serialiser, linker);
            }

            if (SeltaVel.Profiling.P.Active) AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Finish(-1);
        }

        //Components get a Save function in which to work their magic
        public void Save(MiscDataSerialisation serialiser)
        {
            // Every module writes into the same serialiser in enumeration order, and this pass has
            // no profiling wrapper.
            foreach (var pair in _dictionary)
            {
                pair.Value.Save(serialiser);
            }
        }

#endregion

#region After Linkup

        public void EverythingLinkedUp()
        {
            if (SeltaVel.Profiling.P.Active) AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Start();
            foreach (var pair in _dictionary)
            {
                pair.Value.EverythingLinkedUp();
            }

            if (SeltaVel.Profiling.P.Active) AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Finish(-1);
        }

        public void AfterEverythingLinkedUp()
        {
            if (SeltaVel.Profiling.P.Active) AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Start();
            foreach (var pair in _dictionary)
            {
                pair.Value.AfterEverythingLinkedUp();
            }

            if (SeltaVel.Profiling.P.Active) AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Finish(-1);
        }

#endregion

#region Unique Set IO

        public void HookUpPackages(IAutoSyncProto syncer)
        {
            // Modules with UniqueSetId 0 are skipped; every other module registers under its own
            // id.
            foreach (var t in _dictionary.Values)
                if (t.UniqueSetId != 0)
                {
                    // The counter is fresh for each module, so whatever Help advances it to does
                    // not carry over to the next module.
                    uint i = 0;
                    Help.RegisterAllWithAChangeSync(t, syncer, t.UniqueSetId, ref i);
                }
        }


        public void SaveByteData(ref uint cursor)
        {
            // Only modules with a nonzero UniqueSetId are written, each keyed by that id. The
            // cursor is passed by ref, so the caller sees its updated value.
            Help.SaveAllToString<IAllConstructModule<TConstruct, TBlock, TBlockPart>>(ref cursor, _dictionary.Values.Where(t => t.UniqueSetId != 0), t => t.UniqueSetId);
        }


        public void LoadByteData(byte[] data, Version version)
        {
            // Uses the same nonzero-id filter as saving, so data is matched back to modules by
            // UniqueSetId under the given version.
            Help.LoadAllFromBytes(_dictionary.Values.Where(t => t.UniqueSetId != 0), t => t.UniqueSetId, data, version);
            // Notification starts only after the load call has returned, so by the time any
            // module's ByteDataLoaded runs, loading for the whole set has finished.
            foreach (var module in _dictionary.Values.Where(t => t.UniqueSetId != 0))
                module.ByteDataLoaded();
        }

#endregion
    }
}
