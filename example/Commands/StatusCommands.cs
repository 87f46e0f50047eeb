/*
 * Registers host parts carrying the given errors and warnings with a StatusHandler, runs its
 * once-per-second check and prints each part's flag, highlight index and description. Optional
 * node or part selections are then applied at time 1.0. Run5PerSecond is called at 1.1 and 1.3 to
 * show what has changed 0.1 and 0.3 s later. The profile's warning highlight option is replaced
 * for the run and restored at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example.Host;
using SeltaVel.Common.StatusChecking;
using SeltaVel.PlayerProfiles;
using UnityEngine;

namespace Example.Commands
{
	public static class StatusCommands
	{
		[Command("status", "<error=text;warning=text;...|ok> ... [--building] [--highlights Never|Building|Always] [--node i --components j,k] [--select i]: each part's flags, description and highlight index after a check, after the selections, and after the 0.2 s clear")]
		public static void Status(string[] args)
		{
			var a = new Args(args);
			bool building = a.Flag("--building");
			string highlights = a.Option("--highlights");
			string node = a.Option("--node");
			string components = a.Option("--components");
			string selected = a.Option("--select");
			var options = ProfileManager.Instance.GetModule<MUi>();
			var old = options.WarningHighlights;
			if (highlights != null) options.WarningHighlights = Enum.Parse<HighlightOption>(highlights);
			var handler = new StatusHandler();
			var parts = new List<HostPart>();
			foreach (string spec in a.Positional)
			{
				// Parts sit at x = 0, 1, 2 in argument order, which is also the index that --node,
				// --components and --select use.
				var part = new HostPart(new HostBlock(new Vector3(parts.Count, 0, 0)));
				// "error=a;warning=b" gives one error and one warning, and "ok" adds nothing.
				// Splitting with a count of 2 keeps any further '=' inside the text.
				foreach (string[] p in spec.Split(';').Where(s => s != "ok").Select(s => s.Split('=', 2)))
					(p[0] == "error" ? part.Errors : part.Warnings).Add(p[1]);
				handler.RegisterCheckableBlock(part);
				parts.Add(part);
			}

			Action<string> print = title =>
			{
				Console.WriteLine(title + ":");
				for (int i = 0; i < parts.Count; i++)
				{
					var flag = parts[i].GetFlag();
					// Newlines in the description print as " / " so each part stays on one line.
					Console.WriteLine($"  part {i}: flags {flag}, highlight {ShaderFlagHelper.Convert(flag, building)}, last changed in build mode {parts[i].FlagChangedInBuildMode}, description \"{parts[i].FlagDescription?.Replace("\n", " / ")}\"");
				}
			};
			handler.RunOncePerSecond(building);
			print($"after RunOncePerSecond (build mode {building}, warning highlights {options.WarningHighlights})");
			if (node != null || selected != null)
			{
				if (node != null)
				{
					// Components are part indices cast to IFlagState, so "--components 1,2" passes
					// parts 1 and 2.
					var list = (components ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(c => (IFlagState) parts[int.Parse(c)]).ToList();
					handler.NodeSelected(1.0, parts[int.Parse(node)], null, list, list.Count, building);
				}

				if (selected != null) handler.PartSelected(1.0, parts[int.Parse(selected)], building);
				print($"after selecting{(node != null ? $" node {node} with components {components}" : "")}{(selected != null ? $" part {selected}" : "")}");
				handler.Run5PerSecond(1.1, building);
				print("after Run5PerSecond 0.1 s later");
				handler.Run5PerSecond(1.3, building);
				print("after Run5PerSecond 0.3 s later");
			}

			options.WarningHighlights = old;
		}
	}
}
