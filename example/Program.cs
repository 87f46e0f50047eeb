using System;
using System.Linq;
using System.Reflection;
using Example.Host;

namespace Example
{
	/// <summary>
	/// Plays the game's part: starts the host, then runs one command.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			HostGame.Start();
			var commands = typeof(Program).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
				.Select(m => (method: m, command: m.GetCustomAttribute<CommandAttribute>())).Where(c => c.command != null)
				.OrderBy(c => c.command.Name).ToList();
			// The longest name whose words start the arguments wins, so "ui circuit" beats "ui".
			var chosen = commands.Where(c => args.Take(c.command.Words.Length).SequenceEqual(c.command.Words))
				.OrderByDescending(c => c.command.Words.Length).FirstOrDefault();
			if (chosen.method == null)
			{
				Console.WriteLine("Commands:");
				foreach (var c in commands) Console.WriteLine($"  {c.command.Name} {c.command.Usage}");
				return args.Length == 0 ? 0 : 1;
			}

			chosen.method.Invoke(null, new object[] {args.Skip(chosen.command.Words.Length).ToArray()});
			return 0;
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class CommandAttribute : Attribute
	{
		public CommandAttribute(string name, string usage)
		{
			Name = name;
			Usage = usage;
		}

		public string Name { get; }

		public string Usage { get; }

		public string[] Words => Name.Split(' ');
	}
}
