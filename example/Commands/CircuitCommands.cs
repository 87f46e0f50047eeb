/*
 * Builds circuit boards from component, setting and link arguments, runs them tick by tick and
 * prints each component's outputs and text. Other commands evaluate one expression on an Evaluator
 * fed by constants, print the maths documentation, and open the circuit editor or documentation
 * windows. Build turns arguments into a board, with Set applying settings by reflection, and Print
 * and Value format the outputs. Seed is run before a board is built so random draws repeat, and
 * each run calls HostGame.Tick before board.Run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using Example.Host;
using SeltaVel.Common.Circuits;
using SeltaVel.Common.Circuits.ComponentTypes;
using SeltaVel.Common.Circuits.ComponentTypes.Inputs;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Core.Help;
using SeltaVel.Core.Serialisation;
using SeltaVel.Core.UiSounds;
using SeltaVel.Ui.Displayer;
using UnityEngine;
using Component = SeltaVel.Common.Circuits.Component;

namespace Example.Commands
{
	public static class CircuitCommands
	{
		/// <summary>
		/// The board syntax shared by the circuit and ui circuit help texts.
		/// </summary>
		public const string BoardForm = "<Type [Setting=value ...]> ... [-- <a-b> ...]";

		[Command("circuit", "[--ticks n] [--dt s] [--seed n] [--save FILE] " + BoardForm + " | --load FILE: " +
			"adds components by class name, each followed by its Var settings (Name=value, a pair as low,high, a sub-pack's as Pack.Name=value; before the first, the board's), " +
			"connects a-b by component index in order, then per tick prints each component's outputs and text")]
		public static void Circuit(string[] args)
		{
			var a = new Args(args);
			int ticks = int.Parse(a.Option("--ticks", "1"));
			float dt = Args.F(a.Option("--dt", "0.1"));
			// Seeding before the board is built or loaded makes any random values the components
			// draw the same from run to run.
			Seed(int.Parse(a.Option("--seed", "1")));
			string save = a.Option("--save"), load = a.Option("--load");
			Board board;
			// --load takes precedence: the positional arguments are then not used to build the
			// board.
			if (load != null)
			{
				board = NewBoard();
				board.Load(new SuperSaverBytesWithId(board.UniqueId, File.ReadAllBytes(load)), SaveCriteria.Everything);
				Console.WriteLine($"loaded {board.Packages.Count} components from {load}");
			}
			else
				board = Build(a.Positional);

			if (save != null)
			{
				// The board is saved as built or loaded, before any tick has run.
				File.WriteAllBytes(save, board.Save(SaveCriteria.Everything).Bytes);
				Console.WriteLine($"saved {board.Packages.Count} components to {save}");
			}

			for (int t = 1; t <= ticks; t++)
			{
				// Each tick advances the host clock by dt and then runs the board once.
				HostGame.Tick(dt);
				board.Run();
				Console.WriteLine($"tick {t}:");
				Print(board);
			}
		}

		[Command("expression", "<expression> [a b c d e] | --docs: the value an Evaluator fed by constant inputs gives (0 and the error for a bad expression); --docs prints the maths library's documentation")]
		public static void Expression(string[] args)
		{
			var a = new Args(args);
			// --docs returns before any board is made.
			if (a.Flag("--docs"))
			{
				var context = new Context();
				context.AddContext(new SomeMathFunctions());
				Docs("operators", context.GetOperatorTokens());
				Docs("functions", context.GetFunctionTokens());
				Docs("properties", context.GetPropertyTokens());
				Docs("object properties", context.GetObjectPropertyTokens());
				return;
			}

			var board = NewBoard();
			var evaluator = board.NewPackage(new Evaluator());
			// Every argument after the expression becomes a ConstantInput connected to the
			// evaluator in order, so "x 1 2" feeds 1 and then 2.
			foreach (string value in a.Positional.Skip(1))
				board.Connect(board.NewPackage(new ConstantInput {InputValue = {Us = Args.F(value)}}), evaluator);
			// The Evaluator keeps its errors to itself; the host watches for them as they are thrown.
			string error = null;
			// ??= keeps only the first exception's message; first-chance events fire even for
			// exceptions the Evaluator catches.
			EventHandler<FirstChanceExceptionEventArgs> seen = (s, e) => error ??= e.Exception.Message;
			AppDomain.CurrentDomain.FirstChanceException += seen;
			try
			{
				evaluator.Expression.Us = a.Positional[0];
				HostGame.Tick(0.1f);
				board.Run();
			}
			finally
			{
				// The handler is removed even if the run throws, so later commands do not record
				// errors here.
				AppDomain.CurrentDomain.FirstChanceException -= seen;
			}

			// The result is the evaluator's first output.
			Console.WriteLine($"{evaluator.Expression.Us} = {Value(evaluator.AOutputs[0])}");
			if (error != null) Console.WriteLine($"error: {error}");
		}

		[Command("ui circuit", "[--select n] " + BoardForm + " [--press text] [--set text value] ...: runs the board (as for circuit) a tick, opens the circuit editor on it, " +
			"selects component n as a click on it would, prints both windows and acts on them, then runs a tick and prints the outputs")]
		public static void UiCircuit(string[] args)
		{
			GuiDisplayer.GetSingleton().CloseAllUis();
			var a = new Args(args);
			string select = a.Option("--select");
			var boardArgs = new List<string>();
			// --set with its two values, any --press option with its text and --tab with its name
			// are left out here, so only board arguments reach Build; Screens.Show still gets all
			// of them.
			for (int i = 0; i < a.Positional.Count; i++)
			{
				if (a.Positional[i] == "--set") i += 2;
				else if (a.Positional[i].StartsWith("--press") || a.Positional[i] == "--tab") i++;
				else boardArgs.Add(a.Positional[i]);
			}

			Seed(1);
			var board = Build(boardArgs);
			HostGame.Tick(0.1f);
			board.Run();
			var ui = new FullCircuitUi(board);
			ui.ActivateGui();
			// The board window's buttons come first: each component's, then its inputs' and outputs'.
			if (select != null) ui.Press("#" + (1 + board.Packages.Take(int.Parse(select)).Sum(c => 1 + c.BInputs.Count + c.AOutputs.Count)));
			Screens.Show(a.Positional.ToArray());
			HostGame.Tick(0.1f);
			board.Run();
			Console.WriteLine("after a tick:");
			Print(board);
		}

		[Command("ui docs", "[--press text] ...: what an Evaluator's \"Show documentation\" opens: the maths evaluator documentation, its four tables")]
		public static void UiDocs(string[] args)
		{
			GuiDisplayer.GetSingleton().CloseAllUis();
			// A new Evaluator not on any board is used, since only its documentation window is
			// wanted.
			new Evaluator().ShowDocumentation();
			Screens.Show(args);
		}

		private static void Docs(string title, IEnumerable<MethodToken> tokens)
		{
			Console.WriteLine(title + ":");
			// A description line holding line breaks is indented further after each break.
			foreach (string line in tokens.SelectMany(t => t.GetDescriptionString()))
				Console.WriteLine("  " + line.Replace("\n", "\n    "));
		}

		/// <summary>
		/// The same seed for the engine's random and the code's own, so a board runs the same way each time.
		/// </summary>
		public static void Seed(int seed)
		{
			UnityEngine.Random.InitState(seed);
			Aux.Rnd = new System.Random(seed);
		}

		/// <summary>
		/// A board that offers every component type.
		/// </summary>
		public static Board NewBoard()
		{
			var board = new Board(1);
			// Every non-abstract Component subclass in Board's assembly is offered, sorted by name
			// so the list order is the same each run.
			board.AvailableComponentTypes.AddRange(typeof(Board).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Component)) && !t.IsAbstract)
				.OrderBy(t => t.Name).Select(t => new BoardTypes.ComponentType(t)));
			return board;
		}

		public static Board Build(List<string> args)
		{
			var board = NewBoard();
			int split = args.IndexOf("--");
			// The arguments before "--", or all of them when there is no "--", describe the
			// components.
			foreach (string arg in split < 0 ? args : args.Take(split))
			{
				// A setting goes on the last component added, or on the board when none has been
				// added yet, which is why board settings come first.
				if (arg.Contains('='))
					Set(board.Packages.LastOrDefault() ?? (object) board, arg);
				else
				{
					// Component types are matched by exact class name; an unknown name throws
					// ArgumentException.
					var type = board.AvailableComponentTypes.FirstOrDefault(t => t.Type.Name == arg) ?? throw new ArgumentException($"no component type {arg}");
					board.NewPackage((Component) Activator.CreateInstance(type.Type));
				}
			}

			var sound = GUISoundManager.GetSingleton();
			foreach (string link in split < 0 ? new List<string>() : args.Skip(split + 1))
			{
				// "0-2" links component 0 to component 2, by index in creation order.
				var ends = link.Split('-').Select(int.Parse).ToArray();
				var to = board.Packages[ends[1]];
				// The latched inputs of the target are counted before and after Connect; an
				// unchanged count means no link was made.
				int linked = to.BInputs.Count(i => i.OurOutput.IsLatched);
				// LastSound is cleared so any sound printed is one played by this Connect.
				sound.LastSound = null;
				board.Connect(board.Packages[ends[0]], to);
				if (to.BInputs.Count(i => i.OurOutput.IsLatched) == linked)
					Console.WriteLine($"link {link} not made{(sound.LastSound == null ? "" : $": {sound.LastSound} sound")}");
			}

			return board;
		}

		/// <summary>
		/// Name=value on the component's Var of that name (Pack.Name for one in a sub-pack).
		/// </summary>
		private static void Set(object target, string setting)
		{
			int eq = setting.IndexOf('=');
			object var = target;
			// "Pack.Name" follows each property in turn; a name with no matching property makes
			// GetProperty return null and the call throws.
			foreach (string name in setting.Substring(0, eq).Split('.'))
				var = var.GetType().GetProperty(name).GetValue(var);
			var us = var.GetType().GetProperty("Us");
			string s = setting.Substring(eq + 1);
			var p = s.Split(',');
			// The text is converted for the Us property's type: a float, a bool, a Vector2 from
			// "low,high", and any other type is given the string as it is.
			us.SetValue(var, us.PropertyType == typeof(float) ? Args.F(s) : us.PropertyType == typeof(bool) ? bool.Parse(s)
				: us.PropertyType == typeof(Vector2) ? new Vector2(Args.F(p[0]), Args.F(p[1])) : s);
		}

		public static void Print(Board board)
		{
			for (int i = 0; i < board.Packages.Count; i++)
			{
				var c = board.Packages[i];
				// One line per component: its index, type name, output values and text.
				Console.WriteLine($"  {i} {c.GetType().Name} [{string.Join(" ", c.AOutputs.Select(Value))}] {c.GetString()}");
			}
		}

		/// <summary>
		/// An output's value: a vector if it holds one, else its number.
		/// </summary>
		private static string Value(AOutput output)
		{
			// A vector output that is exactly zero falls through to the float reading, so 0.12345
			// prints as "0.123".
			var v = output.GetValue<Vector3>();
			return v != Vector3.zero ? v.ToString() : output.GetValue<float>().ToString("0.###", CultureInfo.InvariantCulture);
		}
	}
}
