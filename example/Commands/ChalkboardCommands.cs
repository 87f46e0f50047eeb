/*
 * Builds a ChalkBoard whose equations A and B are the first two positional arguments. One command
 * advances the host clock, evaluates once and prints each equation, the optional target and the
 * context's properties and methods. The other opens the editor and re-evaluates on each edit.
 * Board is shared by both and can attach a host targetter to B.
 */
using System;
using System.Linq;
using Example.Host;
using SeltaVel.Common.ChalkBoards;
using SeltaVel.Core.Timing;
using SeltaVel.Ui.Displayer;
using UnityEngine;

namespace Example.Commands
{
	public static class ChalkboardCommands
	{
		[Command("chalkboard", "\"<A>\" \"<B>\" [--seconds N] [--target <index>]: advances the clock N s, evaluates the equations, prints each result or error, the context's properties and methods; --target sends B's result to that target of the host's targetter")]
		public static void Chalkboard(string[] args)
		{
			var a = new Args(args);
			// Board reads --target before the positional arguments are taken, so the option and
			// its value are not read as A or B.
			var board = Board(a, out var targetter);
			// The clock is advanced (1 s by default) before Evaluate, so the equations see the new
			// time.
			HostGame.Tick(Args.F(a.Option("--seconds", "1")));
			board.Evaluate();
			foreach (var equation in board.EquatableProperties)
				Console.WriteLine($"{equation.MyName} = \"{equation.Us}\": result {equation.EvaluatedResult}, {equation.Describe()}");
			if (targetter != null) Console.WriteLine($"B's target: {targetter.Us} {targetter.GetName()} ({targetter.GetDescription()})");
			Console.WriteLine("properties:");
			foreach (var property in board.Context.EnumerateProperties()) Console.WriteLine("  " + property.DescribeProperty());
			Console.WriteLine("methods:");
			// Multi-line method descriptions are folded onto one line, with " - " where each line
			// break was.
			foreach (var method in board.Context.EnumerateMethods()) Console.WriteLine("  " + method.Replace("\n", " - "));
		}

		[Command("ui chalkboard", "\"<A>\" \"<B>\" [--target <index>] [--set \"<A, B or #n>\" \"<equation>\"]...: the chalkboard editor (with --target, B has a target drop-down and its text box no label, so B is set by #n only); each equation typed in is evaluated")]
		public static void UiChalkboard(string[] args)
		{
			// Open interfaces are closed first, so only the chalkboard editor is shown and acted
			// on.
			GuiDisplayer.GetSingleton().CloseAllUis();
			var a = new Args(args);
			var board = Board(a, out _);
			foreach (var equation in board.EquatableProperties)
				equation.SetChangeAction((now, old, call) => board.Evaluate());
			board.Evaluate();
			new ChalkboardUi(board).ActivateGui();
			// The arguments after A and B are the screen actions (--set and so on), since Args has
			// only removed --target.
			Screens.Show(a.Positional.Skip(2).ToArray());
		}

		/// <summary>
		/// A board with the first two positional arguments as A and B; with --target, B's result is
		/// sent to the host targetter's target of that index, on a block.
		/// </summary>
		private static ChalkBoard Board(Args a, out HostTargetter targetter)
		{
			string target = a.Option("--target");
			var board = new ChalkBoard();
			// A missing argument leaves that equation empty instead of throwing.
			board.A.Us = a.Positional.ElementAtOrDefault(0) ?? "";
			board.B.Us = a.Positional.ElementAtOrDefault(1) ?? "";
			targetter = null;
			// Without --target the out targetter stays null, and the chalkboard command checks for
			// that before printing.
			if (target == null) return board;
			targetter = new HostTargetter();
			// The targetter is attached to a block at the origin with B, then its value is set to
			// the target index.
			targetter.Attach(new HostBlock(Vector3.zero), board.B);
			targetter.Us = int.Parse(target);
			return board;
		}
	}
}
