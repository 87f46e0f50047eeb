/*
 * Drives construct modules through the modules example and through direct builds: which modules
 * each hook reaches, client-only builds, duplicate registrations, a module whose constructor
 * throws, and the load notice for main module byte data. Tests that add to the plugin loader's
 * shared lists remove those entries in finally blocks.
 */
using System;
using System.Linq;
using Example.Host;
using SeltaVel.Common.Modules;
using SeltaVel.Modding;
using Xunit;

namespace SeltaVel.Common.Tests
{
	/// <summary>
	/// Full and restricted interfaces that the failing module registers under.
	/// </summary>
	public interface IFailing : IFullModuleInterface
	{
	}

	public interface IFailingRestricted : IRestrictedModuleInterface
	{
	}

	/// <summary>
	/// A plugin module whose constructor throws.
	/// </summary>
	[ConstructModule(typeof(IFailing), typeof(IFailingRestricted))]
	public class FailingModule : AbstractAllConstructModule<HostConstruct, HostBlock, HostPart>, IFailing, IFailingRestricted
	{
		/// <summary>
		/// Always throws, so any construct built while this module is registered has to log the
		/// failure and carry on without it.
		/// </summary>
		public FailingModule(HostConstruct construct) : base(construct)
		{
			throw new InvalidOperationException("no room");
		}

		protected override void CleanUp(CleanUpPhase phase)
		{
		}
	}

	/// <summary>
	/// A main module with byte data that counts the times it is told its data has loaded.
	/// </summary>
	public class LoadCountingModule : AbstractMainConstructModule<HostConstruct, HostBlock, HostPart>
	{
		/// <summary>
		/// Counts ByteDataLoaded calls; the byte data test expects exactly one after a save and
		/// load.
		/// </summary>
		public int Loaded;

		public LoadCountingModule(HostConstruct construct) : base(construct)
		{
		}

		public override ulong UniqueSetId => 7;

		public override void ByteDataLoaded()
		{
			Loaded++;
		}

		protected override void CleanUp(CleanUpPhase phase)
		{
		}
	}

	public class ModuleTests
	{
		[Fact]
		public void ModulesCommandMakesRunsAndCleansUpTheModules()
		{
			string output = Run.Example("modules", "2");
			Assert.Contains("made HostScheduler", output);
			Assert.Matches(@"hook BlockAdded \(block at \(1\.00, 0\.00, 0\.00\)\) reaches .*HostScheduler.*HostVibration", output);
			Assert.Contains("hook EverythingLinkedUp reaches HostChunkControls, HostControl, HostIdMaker, HostMass, HostScheduler, HostSkin, HostThrusters\n", output);
			Assert.Matches("hook AfterEverythingLinkedUp reaches .*HostIdMaker", output);
			Assert.Contains("ids checked out: 2 3 4", output);
			Assert.Contains("loaded into a new construct: its next id is 5", output);
			Assert.Contains("after CleanUpOnDestroy: HostScheduler Active False", output);
		}

		[Fact]
		public void OnAClientOnlyModulesMarkedOnClientAreMade()
		{
			// The flag passed here builds a construct that gets the scheduler but not the id
			// maker.
			var construct = new HostConstruct(true).Build();
			Assert.Contains(construct.Modules, m => m is HostScheduler);
			Assert.DoesNotContain(construct.Modules, m => m is HostIdMaker);
		}

		[Fact]
		public void ATypeRegisteredTwiceIsMadeOnceAndLoggedAsDuplicated()
		{
			var main = PluginLoader.Instance.Classes.MainConstructModules;
			var all = PluginLoader.Instance.Classes.AllConstructModules;
			int mainCount = main.Count, allCount = all.Count;
			try
			{
				string output = Run.Example("modules", "1", "--twice");
				Assert.Contains("The module 'IScheduler' is duplicated", output);
				// Registered twice, the scheduler is still made only once.
				Assert.Single(output.Split('\n'), l => l == "made HostScheduler");
			}
			finally
			{
				// Trims back to the counts taken before the run so the extra registrations do not
				// reach other tests.
				main.RemoveRange(mainCount, main.Count - mainCount);
				all.RemoveRange(allCount, all.Count - allCount);
			}
		}

		[Fact]
		public void AModuleThatFailsIsLoggedTwiceAndLeftOut()
		{
			var all = PluginLoader.Instance.Classes.AllConstructModules;
			// Registering the test assembly adds FailingModule to the AllConstruct list used by
			// every later build.
			PluginLoader.Instance.Register(typeof(ModuleTests).Assembly);
			try
			{
				HostConstruct construct = null;
				string output = Run.Printed(() => construct = new HostConstruct().Build());
				Assert.Contains("Unhandled exception in addition of SeltaVel.Common.Tests.FailingModule", output);
				Assert.Contains("Error while instantiating the AllConstruct module IFailingSeltaVel.Common.Tests.FailingModule", output);
				// The failing module is left out while the scheduler is still made.
				Assert.Null(construct.Module<IFailing>());
				Assert.NotNull(construct.Module<SeltaVel.Common.Scheduling.IScheduler>());
			}
			finally
			{
				// Removes FailingModule so later builds in other tests do not hit its throw.
				all.RemoveAll(p => p.Value == typeof(FailingModule));
			}
		}

		[Fact]
		public void MainModulesAreToldWhenTheirByteDataHasLoaded()
		{
			var main = new MainConstructExtraTypes<HostConstruct, HostBlock, HostPart>();
			var module = new LoadCountingModule(null);
			main.Add(module, typeof(IFailing), null, typeof(IFailingRestricted), null);
			uint cursor = 0;
			main.SaveByteData(ref cursor);
			// Loads from the shared save buffer just written by SaveByteData, which in turn calls
			// ByteDataLoaded once.
			main.LoadByteData(SeltaVel.Core.Serialisation.Parameters.Prototypes.Help.SaveBuffer, null);
			Assert.Equal(1, module.Loaded);
		}
	}
}
