/*
 * Lists the construct modules the plugin loader has registered, then builds a host construct from
 * a row of blocks and prints the modules each build hook reaches. It then round-trips the unique
 * id maker through byte data into a second construct, and finally destroys the first. The module
 * list is copied before Destroy so that each module can still be reported afterwards. An Active
 * property is read by reflection where the type has one.
 */
using System;
using System.Linq;
using Example.Host;
using SeltaVel.Constructs.Modules.Main.Id;
using SeltaVel.Modding;
using UnityEngine;

namespace Example.Commands
{
	public static class ModuleCommands
	{
		[Command("modules", "<blocks> [--client] [--twice]: builds a construct's modules (--twice registers the example's plugins once more), runs the hooks, printing the modules each one reached, and cleans up")]
		public static void Modules(string[] args)
		{
			var a = new Args(args);
			bool client = a.Flag("--client");
			// This runs before both the listing and the build, so both show the state after the
			// second registration.
			if (a.Flag("--twice")) PluginLoader.Instance.Register(typeof(HostGame).Assembly);
			// Defaults to 2, and block i sits at x = i, so 3 gives blocks at x 0, 1 and 2.
			int blocks = int.Parse(a.Positional.FirstOrDefault() ?? "2");
			foreach (var pair in PluginLoader.Instance.Classes.MainConstructModules)
				Console.WriteLine($"registered main module {pair.Value.Name} ({pair.Key.FullInterface.Name}, OnClient {pair.Key.OnClient})");
			foreach (var pair in PluginLoader.Instance.Classes.AllConstructModules)
				Console.WriteLine($"registered all module {pair.Value.Name} ({pair.Key.FullInterface.Name}, OnClient {pair.Key.OnClient})");
			Console.WriteLine($"creating the modules of a construct (client: {client}):");
			var construct = new HostConstruct(client);
			construct.Build(Enumerable.Range(0, blocks).Select(i => new HostBlock(new Vector3(i, 0, 0))),
				hook => Console.WriteLine($"hook {hook} reaches {string.Join(", ", construct.Reached.Select(m => m.GetType().Name).DefaultIfEmpty("no module"))}"));
			foreach (var module in construct.Modules)
				Console.WriteLine($"made {module.GetType().Name}");
			var ids = construct.Module<IUniqueIdentifierMakerRestricted>();
			// Skipped when the construct has no unique id maker module.
			if (ids != null)
			{
				Console.WriteLine($"ids checked out: {ids.CheckOutANewUniqueId()} {ids.CheckOutANewUniqueId()} {ids.CheckOutANewUniqueId()}");
				var data = construct.SaveByteData();
				Console.WriteLine($"byte data saved: {data.main.Length} bytes of main modules, {data.all.Length} of all-construct modules");
				// The copy is built empty before loading, so its next id shows what LoadByteData
				// restored.
				var copy = new HostConstruct(client).Build();
				copy.LoadByteData(data);
				Console.WriteLine($"loaded into a new construct: its next id is {copy.Module<IUniqueIdentifierMakerRestricted>().CheckOutANewUniqueId()}");
			}

			var modules = construct.Modules.ToList();
			construct.Destroy();
			// Types without an Active property print nothing after "Active", because GetProperty
			// returns null and the ?. skips the read.
			foreach (var module in modules)
				Console.WriteLine($"after CleanUpOnDestroy: {module.GetType().Name} Active {module.GetType().GetProperty("Active")?.GetValue(module)}");
		}
	}
}
