/*
 * Builds a host construct from the spec positions, attaches one carried object per
 * "name@x,y,z[:flags]" spec, applies the requested view, shrink and axis limit, then runs one
 * carried-object update and prints what became of each object. With --delete it removes a block
 * and runs a second update. The public Carried reads the options and holds the unit-testing
 * constant for the run, the private overload does the work, and Update runs the objects and
 * reports. The calls dictionary is shared between each object's callback and Update, so the
 * printed counts add up over both updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example.Host;
using SeltaVel;
using SeltaVel.Common.CarriedObjects;
using SeltaVel.Common.ChunkControls;
using SeltaVel.Common.ChunkCreators;
using SeltaVel.Constructs.Modules.Main.ChunkControls;
using SeltaVel.Core.Types;
using SeltaVel.Core.UniverseRepresentation;
using UnityEngine;

namespace Example.Commands
{
	public static class CarriedCommands
	{
		[Command("carried", "<name@x,y,z[:lod=n][:rules=name][:stay][:noclip] ...> [--dummy] [--lod n] [--view name] [--shrink] [--limit axis:line:type] [--kill x,y,z] [--delete x,y,z]: the carried objects kept, shown or hidden, their callbacks, then those left after the block is deleted; --dummy runs as the unit tests do, with dummy references")]
		public static void Carried(string[] args)
		{
			// Args removes each option and flag it reads, so all of them must be read before
			// Positional is used; otherwise "--lod" or its value would be parsed as a spec.
			var a = new Args(args);
			int lod = int.Parse(a.Option("--lod", "0"));
			string view = a.Option("--view"), limit = a.Option("--limit"), killed = a.Option("--kill"), deleted = a.Option("--delete");
			bool shrink = a.Flag("--shrink"), dummy = a.Flag("--dummy");
			// The constant is global state, so it is set back to false in the finally block even
			// when the run throws.
			Constants.Get.IsUnitTesting = dummy;
			try
			{
				Carried(a, lod, view, limit, killed, deleted, shrink, dummy);
			}
			finally
			{
				Constants.Get.IsUnitTesting = false;
			}
		}

		private static void Carried(Args a, int lod, string view, string limit, string killed, string deleted, bool shrink, bool dummy)
		{
			// Each spec is split at '@' into the object name (s[0]) and "x,y,z:flag:flag" (s[1]);
			// a spec without '@' throws on s[1].
			var specs = a.Positional.Select(s => s.Split('@')).ToList();
			// Only the position before the first ':' builds a block, and Distinct keeps one block
			// when several objects share a position.
			var construct = new HostConstruct().Build(specs.Select(s => s[1].Split(':')[0]).Distinct().Select(MeshCommands.Block));
			var controls = construct.Module<IChunkControls>();
			var carried = construct.Carried;
			var calls = new Dictionary<string, int>();
			// ToList runs the lambda right away, so the objects are created and added to the
			// carried set in spec order.
			var added = specs.Select(s =>
			{
				var flags = s[1].Split(':');
				HostBlock block = construct.BlockAt((Vector3i) Args.V(flags[0]));
				// "lod=2" gives Substring(4) = "2", so threshold 2; with no lod flag the threshold
				// is 0.
				var threshold = (LevelOfDetail) int.Parse(flags.FirstOrDefault(f => f.StartsWith("lod="))?.Substring(4) ?? "0");
				// --dummy uses a DummyCarriedObjectReference with no GameObject; otherwise a new
				// GameObject named after the spec is carried.
				ICarriedObjectReference o = dummy
					? new DummyCarriedObjectReference(block, block.LocalPosition, Quaternion.identity, threshold) {LocalInVehiclePosition = block.LocalPosition}
					: new CarriedObjectReference(block, new GameObject(s[0]), block.LocalPosition, Quaternion.identity, threshold);
				o.NeedsToStayDispiteColors = flags.Contains("stay");
				o.AllowCutawayClipping = !flags.Contains("noclip");
				string rules = flags.FirstOrDefault(f => f.StartsWith("rules="));
				if (rules != null) o.Ruleset = (CarriedObjectReferenceRules) Enum.Parse(typeof(CarriedObjectReferenceRules), rules.Substring(6));
				// The counter is created before the callback can run so the ++ finds its key; two
				// specs with the same name share one counter.
				calls[s[0]] = 0;
				o.Callback = (obj, dt) => calls[s[0]]++;
				carried.AddObject(o);
				o.SetLocalPosition(Vector3.zero);
				return (name: s[0], o);
			}).ToList();
			if (view != null) controls.SetSpecialView((SpecialBuildView) Enum.Parse(typeof(SpecialBuildView), view));
			if (shrink) controls.ToggleShrink();
			if (limit != null)
			{
				var parts = limit.Split(':');
				// The axis letter indexes the array: "y:2.5:Type" picks YViewLimits and sets its
				// line to 2.5; any letter other than x, y or z gives index -1 and throws.
				Limits axis = new[] {controls.XViewLimits, controls.YViewLimits, controls.ZViewLimits}["xyz".IndexOf(parts[0])];
				axis.Line = Args.F(parts[1]);
				axis.LimitType = (LimitType) Enum.Parse(typeof(LimitType), parts[2]);
			}

			// The carried set is told of the limits only when the controls report that they
			// changed.
			if (controls.AreLimitsChanged()) carried.LimitsChanged(controls.XViewLimits, controls.YViewLimits, controls.ZViewLimits);
			// --kill only marks the block dead; it stays in the construct, unlike --delete.
			if (killed != null) construct.BlockAt((Vector3i) Args.V(killed)).Dead = true;
			Console.WriteLine($"lod {lod}, view {controls.GetSpecialView()}, shrink {controls.ShrinkMeshes}, limits x {controls.XViewLimits.LimitType} {controls.XViewLimits.Line}, y {controls.YViewLimits.LimitType} {controls.YViewLimits.Line}, z {controls.ZViewLimits.LimitType} {controls.ZViewLimits.Line}{(killed == null ? "" : $", block at {killed} dead")}");
			Update(construct, lod, added, calls);
			// Without --delete there is only one update; with it, the callback counts printed by
			// the second update include the first.
			if (deleted == null) return;
			HostBlock gone = construct.BlockAt((Vector3i) Args.V(deleted));
			gone.IsDeleted = true;
			construct.RemoveBlock(gone);
			Console.WriteLine($"block at {deleted} deleted");
			Update(construct, lod, added, calls);
		}

		private static void Update(HostConstruct construct, int lod, List<(string name, ICarriedObjectReference o)> added, Dictionary<string, int> calls)
		{
			var controls = construct.Module<IChunkControls>();
			// One update with a 0.1 s time step, using the command's lod and the controls' current
			// shrink and special view.
			construct.Carried.RunUpdate((LevelOfDetail) lod, controls.ShrinkMeshes, controls.GetSpecialView(), new TimeStep(0.1f));
			foreach (var (name, o) in added)
				Console.WriteLine($"{name} ({o.GetType().Name}, lod {(int) o.LoDThreshold}, {o.Ruleset}): {(construct.Carried.Objects.Contains(o) ? "kept" : "not kept")}, "
					+ (o.ObjectItself == null && o is CarriedObjectReference ? "destroyed" : $"{(o.IsObjectActive() ? "shown" : "hidden")}{(o.ClippedToInvisibility_Cached ? ", clipped by the cutaway" : "")}")
					+ (o.ObjectItself == null ? "" : $", scale {o.ObjectItself.transform.localScale}, at {o.ObjectItself.transform.position}") + $", callback ran {calls[name]} times");
		}
	}
}
