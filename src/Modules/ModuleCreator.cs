/*
 * Builds a construct's modules from the types registered with the plugin loader, in two parallel
 * methods for main-construct and all-construct modules. For each entry it skips types already
 * present, and skips entries not marked OnClient when building on a client. It then creates an
 * instance by passing the construct to the type's constructor. The instance is added only if it
 * also implements both the full and the restricted interfaces. Failures, exceptions included, are
 * logged per entry and the loop continues.
 */
using System;
using SeltaVel.Core.Logger;
using SeltaVel.Modding;

namespace SeltaVel.Common.Modules
{
	public class ModuleCreator
	{
		public static void AddMainModules<TConstruct, TBlock, TBlockPart>(
			MainConstructExtraTypes<TConstruct, TBlock, TBlockPart> dictionary, TConstruct forConstruction,
			bool isClient)
		{
			foreach (var keyValuePair in PluginLoader.Instance.Classes.MainConstructModules)
			{
				bool added = false;
				try
				{
					// This continue, and the client one below, leave the loop body before the
					// !added check, so those entries log no instantiation error; only failed casts
					// and exceptions do.
					if (dictionary.IsExist(keyValuePair.Value))
					{
						AdvLogger.LogError(string.Format("The module '{0}' is duplicated", keyValuePair.Key));
						continue;
					}
					else
					{
						if (isClient && !keyValuePair.Key.OnClient)
							continue;

						IMainConstructModule<TConstruct, TBlock, TBlockPart> mainConstructModule;
						// The type needs a public constructor taking the construct, or
						// Activator.CreateInstance throws and the catch logs it. A type of the
						// wrong kind makes the as cast yield null, leaving added false.
						if ((mainConstructModule = (Activator.CreateInstance(keyValuePair.Value, forConstruction) as IMainConstructModule<TConstruct, TBlock, TBlockPart>)) != null &&
						    mainConstructModule is IFullModuleInterface fullModuleInterface &&
						    mainConstructModule is IRestrictedModuleInterface restrictedModuleInterface)
						{
							// The entry's key supplies the FullInterface and RestrictedInterface
							// types passed to Add alongside the instance cast to each.
							dictionary.Add(mainConstructModule, keyValuePair.Key.FullInterface, fullModuleInterface, keyValuePair.Key.RestrictedInterface, restrictedModuleInterface);
							added = true;
						}
					}
				}
				catch (Exception ex)
				{
					AdvLogger.LogException("Unhandled exception in addition of " + keyValuePair.Value.FullName, ex);
				}
				if (!added)
				{
					AdvLogger.LogError("Error while instantiating the MainConstruct module " + keyValuePair.Key + keyValuePair.Value.FullName);
				}
			}
		}

		/// <summary>
		/// Same steps as AddMainModules, reading AllConstructModules and filling an
		/// AllConstructExtraTypes.
		/// </summary>
		public static void AddAllModules<TConstruct, TBlock, TBlockPart>(
			AllConstructExtraTypes<TConstruct, TBlock, TBlockPart> dictionary, TConstruct forConstruction, bool isClient)
		{
			foreach (var keyValuePair in PluginLoader.Instance.Classes.AllConstructModules)
			{
				bool added = false;
				try
				{
					if (dictionary.IsExist(keyValuePair.Value))
					{
						AdvLogger.LogError(string.Format("The module '{0}' is duplicated", keyValuePair.Key));
						continue;
					}
					else
					{
						if (isClient && !keyValuePair.Key.OnClient)
							continue;

						IAllConstructModule<TConstruct, TBlock, TBlockPart> allConstructModule;
						// Creation and the three interface checks are the same as for main
						// modules, and a failure at any of them leaves added false.
						if ((allConstructModule = (Activator.CreateInstance(keyValuePair.Value, forConstruction) as IAllConstructModule<TConstruct, TBlock, TBlockPart>)) != null &&
						    allConstructModule is IFullModuleInterface fullModuleInterface &&
						    allConstructModule is IRestrictedModuleInterface restrictedModuleInterface)
						{
							dictionary.Add(allConstructModule, keyValuePair.Key.FullInterface, fullModuleInterface, keyValuePair.Key.RestrictedInterface, restrictedModuleInterface);
							added = true;
						}
					}
				}
				catch (Exception ex)
				{
					AdvLogger.LogException("Unhandled exception in addition of " + keyValuePair.Value.FullName, ex);
				}
				if (!added)
				{
					AdvLogger.LogError("Error while instantiating the AllConstruct module " + keyValuePair.Key + keyValuePair.Value.FullName);
				}
			}
		}
	}
}
