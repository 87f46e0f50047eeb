using System;
using System.Collections.Generic;
using System.Linq;
using SeltaVel.Common.Modules;
using SeltaVel.Constructs;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Modding;

namespace Example.Host
{
	/// <summary>
	/// The construct the game provides: it holds the blocks and the modules that ModuleCreator
	/// builds for it, and runs their lifecycle.
	/// </summary>
	public partial class HostConstruct : IModularConstruct
	{
		public readonly MainConstructExtraTypes<HostConstruct, HostBlock, HostPart> Main = new MainConstructExtraTypes<HostConstruct, HostBlock, HostPart>();

		public readonly AllConstructExtraTypes<HostConstruct, HostBlock, HostPart> All = new AllConstructExtraTypes<HostConstruct, HostBlock, HostPart>();

		public readonly List<HostBlock> Blocks = new List<HostBlock>();

		public HostConstruct(bool isClient = false)
		{
			HostGame.Start();
			IsClient = isClient;
		}

		public bool IsClient { get; }

		/// <summary>
		/// The modules that the hooks have reached since Build last reported one, as each module
		/// records it.
		/// </summary>
		public readonly List<object> Reached = new List<object>();

		/// <summary>
		/// Records that a hook has reached the module, then runs the module's part of it.
		/// </summary>
		public void Reach(object module, Action hook)
		{
			Reached.Add(module);
			hook();
		}

		/// <summary>
		/// Builds the modules, then runs the lifecycle hooks in order, adding the blocks given on
		/// the way. Each hook's name is handed to onHook once it has run, while Reached holds the
		/// modules it reached.
		/// </summary>
		public HostConstruct Build(IEnumerable<HostBlock> blocks = null, Action<string> onHook = null)
		{
			ModuleCreator.AddMainModules(Main, this, IsClient);
			ModuleCreator.AddAllModules(All, this, IsClient);
			Reached.Clear();
			Main.LinkUpExternallyPriorToBlocksInitialising();
			All.LinkUpExternallyPriorToBlocksInitialising();
			Hooked(onHook, "LinkUpExternallyPriorToBlocksInitialising");
			foreach (var block in blocks ?? new HostBlock[0])
			{
				AddBlock(block);
				Hooked(onHook, $"BlockAdded ({block})");
			}

			Main.LinkUpExternallyAfterBlocksInitialising();
			All.LinkUpExternallyAfterBlocksInitialising();
			Hooked(onHook, "LinkUpExternallyAfterBlocksInitialising");
			Main.EverythingLinkedUp();
			Hooked(onHook, "EverythingLinkedUp");
			Main.AfterEverythingLinkedUp();
			Hooked(onHook, "AfterEverythingLinkedUp");
			return this;
		}

		private void Hooked(Action<string> onHook, string hook)
		{
			onHook?.Invoke(hook);
			Reached.Clear();
		}

		public void AddBlock(HostBlock block)
		{
			Blocks.Add(block);
			Main.BlockAdded(block, Added.Added);
			All.BlockAdded(block, Added.Added);
		}

		public void RemoveBlock(HostBlock block, Removed removeType = Removed.Killed)
		{
			Blocks.Remove(block);
			Main.BlockRemoved(block, removeType);
			All.BlockRemoved(block, removeType);
		}

		/// <summary>
		/// The module registered under the interface T, from the main or the all-construct modules.
		/// </summary>
		public T Module<T>() where T : class
		{
			return (Main.Get(typeof(T)) ?? All.Get(typeof(T))) as T;
		}

		/// <summary>
		/// Each module made for this construct, main modules first.
		/// </summary>
		public IEnumerable<object> Modules => PluginLoader.Instance.Classes.MainConstructModules.Concat(PluginLoader.Instance.Classes.AllConstructModules)
			.Select(p => Main.Get(p.Key.FullInterface) ?? All.Get(p.Key.FullInterface)).Where(m => m != null).Distinct();

		/// <summary>
		/// The byte data of the main modules, then of the all-construct modules, as the game saves
		/// them.
		/// </summary>
		public (byte[] main, byte[] all) SaveByteData()
		{
			uint cursor = 0;
			Main.SaveByteData(ref cursor);
			uint mainEnd = cursor;
			All.SaveByteData(ref cursor);
			return (Help.SaveBuffer.Take((int) mainEnd).ToArray(), Help.SaveBuffer.Skip((int) mainEnd).Take((int) (cursor - mainEnd)).ToArray());
		}

		public void LoadByteData((byte[] main, byte[] all) data)
		{
			Main.LoadByteData(data.main, null);
			All.LoadByteData(data.all, null);
		}

		public void Destroy()
		{
			Main.CleanUpOnDestroy();
			All.CleanUpOnDestroy();
		}
	}
}
