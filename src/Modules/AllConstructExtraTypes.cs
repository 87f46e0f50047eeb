/*
 * Broadcasts construct-level events to every module held in the base dictionary. These cover block
 * and block-part changes, link-up before and after blocks initialise, loading, saving,
 * observation-state changes and teardown. Each call loops over _dictionary in its enumeration
 * order. The link-up and load calls are wrapped in ModulesDoThis Start and Finish on
 * AbstractModule<PersistenceCollection>.Instance when P.Active is true. Teardown runs an External
 * pass over all modules before an Internal pass, logging per-module failures, then empties the
 * three dictionaries. Only modules with a non-zero UniqueSetId join change-sync registration and
 * byte data saving and loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SeltaVel.Core.Collections;
using SeltaVel.Core.Enumerations;
using SeltaVel.Core.Id;
using SeltaVel.Core.JsonPlus;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Modding;
using SeltaVel.Profiling;
using SeltaVel.Profiling.ForgottenShores.SubCollections;

namespace SeltaVel.Common.Modules
{
	public class AllConstructExtraTypes<TConstruct, TBlock, TBlockPart> :
		DictionaryOfTypedTypesWithConstructor2<IAllConstructModule<TConstruct, TBlock, TBlockPart>, IFullModuleInterface,
			IRestrictedModuleInterface>
	{
		/// <summary>
		/// No exception handling here or in the other broadcasts besides cleanup: an exception from
		/// one module ends the loop and propagates, so later modules miss the event.
		/// </summary>
		public void BlockAdded(TBlock B, Added addType)
		{
			foreach (KeyValuePair<Type, IAllConstructModule<TConstruct, TBlock, TBlockPart>> keyValuePair in _dictionary)
				keyValuePair.Value.BlockAdded(B, addType);
		}

		public void BlockPartAdded(TBlockPart P, Added addType)
		{
			foreach (KeyValuePair<Type, IAllConstructModule<TConstruct, TBlock, TBlockPart>> keyValuePair in _dictionary)
				keyValuePair.Value.BlockPartAdded(P, addType);
		}

		public void BlockRemoved(TBlock B, Removed removeType)
		{
			foreach (KeyValuePair<Type, IAllConstructModule<TConstruct, TBlock, TBlockPart>> keyValuePair in _dictionary)
				keyValuePair.Value.BlockRemoved(B, removeType);
		}

		public void BlockPartRemoved(TBlockPart P, Removed removeType)
		{
			foreach (KeyValuePair<Type, IAllConstructModule<TConstruct, TBlock, TBlockPart>> keyValuePair in _dictionary)
				keyValuePair.Value.BlockPartRemoved(P, removeType);
		}

		/// <summary>
		/// Finish(-1f) closes the Start made before the loop, under the same P.Active check.
		/// </summary>
		public void LinkUpExternallyPriorToBlocksInitialising()
		{
			if (P.Active)
				AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Start();
			foreach (KeyValuePair<Type, IAllConstructModule<TConstruct, TBlock, TBlockPart>> keyValuePair in _dictionary)
				keyValuePair.Value.LinkUpExternallyPriorToBlocksInitialising();
			if (P.Active)
				AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Finish(-1f);
		}

		public void LinkUpExternallyAfterBlocksInitialising()
		{
			if (P.Active)
				AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Start();
			foreach (KeyValuePair<Type, IAllConstructModule<TConstruct, TBlock, TBlockPart>> keyValuePair in _dictionary)
				keyValuePair.Value.LinkUpExternallyAfterBlocksInitialising();
			if (P.Active)
				AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Finish(-1f);
		}

		/// <summary>
		/// Two full passes: every module's External cleanup has run, or failed and been logged,
		/// before any module's Internal cleanup.
		/// </summary>
		public void CleanUpOnDestroy()
		{
			foreach (KeyValuePair<Type, IAllConstructModule<TConstruct, TBlock, TBlockPart>> keyValuePair in _dictionary)
			{
				try
				{
					keyValuePair.Value.CleanUpOnDestroy(CleanUpPhase.External);
				}
				catch (Exception ex)
				{
					AdvLogger.LogException(
						"Unhandled exception in CleanUpOnDestroy(External) of " + (keyValuePair.Value?.ToString() ?? "[null]"), ex);
				}
			}
			foreach (KeyValuePair<Type, IAllConstructModule<TConstruct, TBlock, TBlockPart>> keyValuePair in _dictionary)
			{
				try
				{
					keyValuePair.Value.CleanUpOnDestroy(CleanUpPhase.Internal);
				}
				catch (Exception ex)
				{
					AdvLogger.LogException(
						"Unhandled exception in CleanUpOnDestroy(Internal) of " + (keyValuePair.Value?.ToString() ?? "[null]"), ex);
				}
			}
			// Clearing only after both passes keeps every module reachable for the Internal pass;
			// a repeated call loops over nothing.
			_dictionary.Clear();
			_dictionaryInterface.Clear();
			_dictionaryOfInterfaceLow.Clear();
		}

		public void ObservationStateChanged(ObservationState state)
		{
			foreach (KeyValuePair<Type, IAllConstructModule<TConstruct, TBlock, TBlockPart>> keyValuePair in _dictionary)
				keyValuePair.Value.ObservationStateChanged(state);
		}

		/// <summary>
		/// Each module receives the same serialiser and linker in turn.
		/// </summary>
		public void LoadPrivatePriorToBlocks(MiscDataSerialisation serialiser, ConfigurationManagerComponentLinker linker)
		{
			if (P.Active)
				AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Start();
			foreach (KeyValuePair<Type, IAllConstructModule<TConstruct, TBlock, TBlockPart>> keyValuePair in _dictionary)
				keyValuePair.Value.LoadPrivatePriorToBlocks(serialiser, linker);
			if (P.Active)
				AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Finish(-1f);
		}

		public void LoadPublicPriorToBlocks(MiscDataSerialisation serialiser, ConfigurationManagerComponentLinker linker)
		{
			if (P.Active)
				AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Start();
			foreach (KeyValuePair<Type, IAllConstructModule<TConstruct, TBlock, TBlockPart>> keyValuePair in _dictionary)
				keyValuePair.Value.LoadPublicPriorToBlocks(serialiser, linker);
			if (P.Active)
				AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Finish(-1f);
		}

		public void LoadPublicAfterBlocks(MiscDataSerialisation serialiser, ConfigurationManagerComponentLinker linker)
		{
			if (P.Active)
				AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Start();
			foreach (KeyValuePair<Type, IAllConstructModule<TConstruct, TBlock, TBlockPart>> keyValuePair in _dictionary)
				keyValuePair.Value.LoadPublicAfterBlocks(serialiser, linker);
			if (P.Active)
				AbstractModule<PersistenceCollection>.Instance.ModulesDoThis.Finish(-1f);
		}

		public void Save(MiscDataSerialisation serialiser)
		{
			foreach (KeyValuePair<Type, IAllConstructModule<TConstruct, TBlock, TBlockPart>> keyValuePair in _dictionary)
				keyValuePair.Value.Save(serialiser);
		}

		/// <summary>
		/// Each qualifying module starts from its own index 0, so indices are not shared across
		/// modules; modules with id 0 are left out of syncing, byte saving and byte loading alike.
		/// </summary>
		public void HookUpPackages(IAutoSyncProto syncer)
		{
			foreach (IAllConstructModule<TConstruct, TBlock, TBlockPart> allConstructModule in _dictionary.Values)
			{
				if (allConstructModule.UniqueSetId != 0UL)
				{
					uint index = 0U;
					allConstructModule.RegisterAllWithAChangeSync(syncer, allConstructModule.UniqueSetId, ref index);
				}
			}
		}

		public void SaveByteData(ref uint cursor)
		{
			// Uses the same non-zero UniqueSetId filter as LoadByteData, so saved and loaded
			// module sets match by id.
			Help.SaveAllToString(ref cursor, _dictionary.Values.Where(t => t.UniqueSetId != 0UL), t => t.UniqueSetId);
		}

		public void LoadByteData(byte[] data, Version version)
		{
			// ByteDataLoaded runs only after all qualifying modules have loaded, so each hook sees
			// the other modules' data already in place.
			_dictionary.Values.Where(t => t.UniqueSetId != 0UL).LoadAllFromBytes(t => t.UniqueSetId, data, version);
			foreach (IAllConstructModule<TConstruct, TBlock, TBlockPart> allConstructModule in _dictionary.Values.Where(t => t.UniqueSetId != 0UL))
				allConstructModule.ByteDataLoaded();
		}
	}
}
