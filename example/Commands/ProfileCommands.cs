/*
 * Exercises the profile customisation module. It sets fleet colours from the first positional
 * group, caches them in a slot, overwrites them with the group after "--" and then restores the
 * cache. It then saves a slot name and sets flag image sources while a handler prints any download
 * that finishes.
 */
using System;
using System.Linq;
using SeltaVel.PlayerProfiles;
using UnityEngine;

namespace Example.Commands
{
	public static class ProfileCommands
	{
		[Command("profile", "<r,g,b> x4 -- <r,g,b> x4 [--slot n] [--name text] [--large url] [--small url]: fleet colours cached in a slot and restored over the second set, the slot names with the name saved, the flag images loaded")]
		public static void Profile(string[] args)
		{
			var a = new Args(args);
			int slot = int.Parse(a.Option("--slot", "1"));
			string name = a.Option("--name");
			string large = a.Option("--large");
			string small = a.Option("--small");
			// This is -1 when there is no "--"; no second set is then applied, and ApplyTheCache
			// restores the same colours.
			int split = a.Positional.IndexOf("--");
			var profile = ProfileManager.Instance.GetModule<MCustomisation_Abstract>();
			Action<int, string> set = (from, title) =>
			{
				// Colours run from the start index up to the next "--" or the end. Each r,g,b
				// triple sets the fleet colour at its position, so giving fewer than four leaves
				// the rest unchanged.
				var colors = a.Positional.Skip(from).TakeWhile(c => c != "--").Select(Args.V).ToList();
				for (int i = 0; i < colors.Count; i++) profile.SetFleetColor(i, new Color(colors[i].x, colors[i].y, colors[i].z));
				Console.WriteLine($"{title}: {string.Join(" ", profile.FleetColors)}");
			};
			set(0, "fleet colours set");
			profile.CacheOurColors(slot);
			Console.WriteLine($"CacheOurColors({slot}): slot {slot} holds {string.Join(" ", profile.SavedFleetColors(slot))}");
			if (split >= 0) set(split + 1, "fleet colours set again");
			profile.ApplyTheCache(slot);
			Console.WriteLine($"ApplyTheCache({slot}): {string.Join(" ", profile.FleetColors)}");
			if (name != null) profile.SaveName(slot, name);
			// Prints names and protection for slots 0 to 3.
			Console.WriteLine("slot names: " + string.Join(", ", Enumerable.Range(0, 4).Select(i => $"{i} \"{profile.GetName(i)}\"{(profile.isProtected(i) ? " (protected)" : "")}")));
			Action finished = () => Console.WriteLine($"flag image loaded: large \"{profile.Flags.EmblemLarge?.name}\", small \"{profile.Flags.EmblemSmall?.name}\"");
			// The handler is attached only while the sources are set, so it prints only downloads
			// finishing during those calls.
			profile.Flags.OnDownloadFinish += finished;
			if (large != null) profile.Flags.SetWebSourceLarge(large);
			if (small != null) profile.Flags.SetWebSourceSmall(small);
			profile.Flags.OnDownloadFinish -= finished;
			Console.WriteLine($"flag sources: large \"{profile.Flags.WebSourceLarge}\", small \"{profile.Flags.WebSourceSmall}\"");
		}
	}
}
