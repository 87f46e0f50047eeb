/*
 * Shows the ids a construct's id maker hands out: one batch, a second batch after
 * SetTheLastUniqueId, and the next id a second construct gives after loading the first one's saved
 * byte data. The count and the last id default to 3 and 10.
 */
using System;
using System.Linq;
using Example.Host;
using SeltaVel.Constructs.Modules.Main.Id;

namespace Example.Commands
{
	public static class IdCommands
	{
		[Command("ids", "<count> <last id>: ids checked out from a construct's id maker, again after SetTheLastUniqueId, and the next id after its byte data is loaded into a new construct")]
		public static void Ids(string[] args)
		{
			var a = new Args(args);
			int count = int.Parse(a.Positional.ElementAtOrDefault(0) ?? "3");
			int last = int.Parse(a.Positional.ElementAtOrDefault(1) ?? "10");
			var construct = new HostConstruct().Build();
			var ids = construct.Module<IUniqueIdentifierMaker>();
			// A delegate, so each call checks out count new ids; it is called twice, and each call
			// advances the maker.
			Func<string> checkOut = () => string.Join(" ", Enumerable.Range(0, count).Select(_ => ids.CheckOutANewUniqueId()));
			Console.WriteLine($"ids checked out: {checkOut()}");
			ids.SetTheLastUniqueId(last);
			Console.WriteLine($"after SetTheLastUniqueId({last}): {checkOut()}");
			var copy = new HostConstruct().Build();
			// The saved data holds the state after both batches, so the copy's next id shows what
			// survives saving and loading.
			copy.LoadByteData(construct.SaveByteData());
			Console.WriteLine($"after saving and loading the byte data into a new construct: {copy.Module<IUniqueIdentifierMaker>().CheckOutANewUniqueId()}");
			construct.Destroy();
			copy.Destroy();
		}
	}
}
