using System;
using System.IO;
using Xunit;

// The host's state (the plugin list, the clock, the drawing record) is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SeltaVel.Common.Tests
{
	/// <summary>
	/// Runs the example's start with a command, as `dotnet run --project example -- ...` does, and
	/// returns what it printed.
	/// </summary>
	public static class Run
	{
		public static string Example(params string[] args)
		{
			return Printed(() => global::Example.Program.Main(args));
		}

		public static string Printed(Action action)
		{
			var old = Console.Out;
			var writer = new StringWriter();
			Console.SetOut(writer);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(old);
			}

			return writer.ToString();
		}
	}
}
