/*
 * Builds the key tips for one control set, squeezes them onto the grid, and prints each tip's cell
 * and whether its key is held. It then prints the lines that DrawTips records. Keys named after
 * --keys are pressed for the whole run and released in the finally block, even if building or
 * drawing throws.
 */
using System;
using System.Linq;
using SeltaVel.Common.Controls.Hud;
using SeltaVel.Core.Enumerations;
using UnityEngine;

namespace Example.Commands
{
	public static class HudCommands
	{
		[Command("hud", "<control set> [--keys key ...] [--show strafe,misc,drives]: the key tips of a control set, squeezed to the grid's corner, and drawn")]
		public static void Hud(string[] args)
		{
			var a = new Args(args);
			string show = a.Option("--show") ?? "";
			// --keys is found among the positionals and every positional after it is parsed as a
			// KeyCode, so it has to come last.
			int keysAt = a.Positional.IndexOf("--keys");
			var keys = keysAt < 0 ? new KeyCode[0] : a.Positional.Skip(keysAt + 1).Select(Enum.Parse<KeyCode>).ToArray();
			// Each option is on when its word appears anywhere in the --show text, so
			// "strafe,drives" turns on two of the three.
			var flags = new Host.HostVisibilityFlags {ShowStrafeAndHover = show.Contains("strafe"), ShowMiscAxis = show.Contains("misc"), ShowExtraDrives = show.Contains("drives")};
			foreach (var key in keys)
				Input.SetKey(key, true);
			try
			{
				var tips = HudDisplay.GetTips(Enum.Parse<ControlSetChoice>(a.Positional[0]), flags);
				tips.Squeeze();
				Console.WriteLine($"{tips.Tips.Count} tips on {tips.Columns} columns and {tips.Rows} rows:");
				foreach (var tip in tips.Tips)
					Console.WriteLine($"  ({tip.X}, {tip.Y}) {tip.KeyString}{(tip.Used ? " held" : "")}");
				DrawRecord.Clear();
				HudDisplay.DrawTips(tips, true, true);
				DrawRecord.Lines.ForEach(l => Console.WriteLine("  " + l));
			}
			finally
			{
				foreach (var key in keys)
					Input.SetKey(key, false);
			}
		}
	}
}
