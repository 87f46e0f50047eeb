/*
 * Exercises chunk meshing for constructs. Meshes lays blocks in a row with the given materials,
 * vertex counts and colours, runs the redraw scheduler and prints each chunk. It can then switch
 * to a special view, recolour, move or remove a block, add a fading tint and a held tint, and tick
 * the game to show the results. BuildView cycles the special views, sets view limits, probes
 * positions with IsCutAway, and shows two per-frame updates with the player operating the
 * construct or away. Cutaway drives the cutaway screen. The helpers convert between colours and
 * Unity's static Color property names.
 */
using System;
using System.Linq;
using System.Reflection;
using Example.Host;
using SeltaVel;
using SeltaVel.Common.ChunkControls;
using SeltaVel.Common.ChunkCreators;
using SeltaVel.Common.ChunkCreators.Colorers;
using SeltaVel.Common.ChunkCreators.Scheduling;
using SeltaVel.Common.Chunks;
using SeltaVel.Constructs.Modules.Main.ChunkControls;
using SeltaVel.Core.Enumerations;
using SeltaVel.Core.Types;
using SeltaVel.Ui.Displayer;
using UnityEngine;

namespace Example.Commands
{
	public static class MeshCommands
	{
		[Command("meshes", "<material:vertices[:colour[:colour in the view]] ...> [--view name] [--recolour i:colour] [--move i:x,y,z] [--remove i] [--tint colour:seconds] [--hold colour:ticks] [--ticks n]: the chunks per material and vertex counts, then the recolour, redraw and tints over the ticks")]
		public static void Meshes(string[] args)
		{
			var a = new Args(args);
			string view = a.Option("--view"), recolour = a.Option("--recolour"), move = a.Option("--move"), removed = a.Option("--remove");
			string tint = a.Option("--tint"), hold = a.Option("--hold");
			int ticks = int.Parse(a.Option("--ticks", "3"));
			// Block i sits at x = i; a spec is "material:vertices[:colour[:colour in the view]]",
			// and the colour defaults to white.
			var blocks = a.Positional.Select((p, i) =>
			{
				var f = p.Split(':');
				var block = new HostBlock(new Vector3(i, 0, 0)) {Color = ColorNamed(f.ElementAtOrDefault(2) ?? "white")}.WithMesh(int.Parse(f[1]), f[0]);
				// The view colour is stored only when --view is given as well.
				if (view != null && f.Length > 3) block.ViewColors[(SpecialBuildView) Enum.Parse(typeof(SpecialBuildView), view)] = ColorNamed(f[3]);
				return block;
			}).ToList();
			var construct = new HostConstruct().Build(blocks);
			var chunks = (HostChunks) construct.Module<IChunks>();
			// The pending redraws run before printing, so the chunks show their built meshes and
			// vertex counts.
			ChunkMeshRedrawScheduler.Instance.PerformAll();
			Console.WriteLine($"after PerformAll: VertexCount {chunks.VertexCount}");
			PrintChunks(chunks, blocks);
			if (view != null)
			{
				construct.Module<IChunkControls>().SetSpecialView((SpecialBuildView) Enum.Parse(typeof(SpecialBuildView), view));
				ChunkMeshRedrawScheduler.Instance.PerformAll();
				Console.WriteLine($"special view {view}, after PerformAll:");
				PrintChunks(chunks, blocks);
			}

			if (recolour != null)
			{
				// Indices count from 0 over the blocks in argument order; "1:red" recolours the
				// second block.
				HostBlock block = blocks[int.Parse(recolour.Split(':')[0])];
				block.Color = ColorNamed(recolour.Split(':')[1]);
				block.ChunkStuff.RequestChunkColorOrVisibilityChange();
			}

			if (move != null)
			{
				HostBlock block = blocks[int.Parse(move.Split(':')[0])];
				block.LocalPosition = Args.V(move.Split(':')[1]);
				block.ChunkStuff.SetMeshLocalOffset(Vector3.zero, true);
			}

			if (removed != null) construct.RemoveBlock(blocks[int.Parse(removed)], SeltaVel.Common.Modules.Removed.RemovedFromDesign);
			Colorer colorer = null;
			// --tint takes "colour:seconds"; the Colorer is kept so each tick can print its colour
			// and Done.
			if (tint != null) chunks.AddColorer(colorer = new Colorer(ColorNamed(tint.Split(':')[0]), Args.F(tint.Split(':')[1])), AdditionType.Add);
			int held = 0;
			// The lambda reads held, which grows by one after each tick; with "--hold blue:2",
			// held is 0, 1 and 2 in ticks 1 to 3, so the condition is first true in tick 3.
			if (hold != null) chunks.AddColorer(new ColorerLambda(ColorNamed(hold.Split(':')[0]), () => held >= int.Parse(hold.Split(':')[1])), AdditionType.Add);
			for (int t = 1; t <= ticks; t++, held++)
			{
				DrawRecord.Clear();
				// Each tick advances 0.5 s, so the default three ticks cover 1.5 s.
				HostGame.Tick(0.5f, construct);
				Console.WriteLine($"tick {t}:{(colorer == null ? "" : $" fading tint {colorer.GetColor()}, done {colorer.Done};")} {string.Join("; ", DrawRecord.Lines)}");
				PrintChunks(chunks, blocks);
			}
		}

		[Command("buildview", "[--toggles n] [--limit axis:line:Off|LowCut|HighCut ...] [x,y,z ...] [--shrink] [--away]: the special view cycle, IsCutAway for the positions under the limits, and the views reset when the player is away")]
		public static void BuildView(string[] args)
		{
			var a = new Args(args);
			// Seven toggles by default, printing the view after each one.
			int toggles = int.Parse(a.Option("--toggles", "7"));
			bool shrink = a.Flag("--shrink"), away = a.Flag("--away");
			var limits = new System.Collections.Generic.List<string>();
			// Option is called again and again; the loop stops only once it returns null.
			for (string limit; (limit = a.Option("--limit")) != null;) limits.Add(limit);
			var construct = new HostConstruct().Build();
			var controls = construct.Module<IChunkControls>();
			Console.WriteLine($"special view {controls.GetSpecialView()}");
			for (int i = 0; i < toggles; i++)
			{
				controls.ToggleSpecialView();
				Console.WriteLine($"ToggleSpecialView: {controls.GetSpecialView()}");
			}

			controls.SetSpecialView(SpecialBuildView.Room);
			controls.ToggleSpecialView();
			Console.WriteLine($"SetSpecialView(Room), then ToggleSpecialView: {controls.GetSpecialView()}");
			foreach (string limit in limits)
			{
				var parts = limit.Split(':');
				// The axis letter picks the limits by its index in "xyz"; any other letter gives
				// index -1 and throws.
				Limits axis = new[] {controls.XViewLimits, controls.YViewLimits, controls.ZViewLimits}["xyz".IndexOf(parts[0])];
				axis.Line = Args.F(parts[1]);
				axis.LimitType = (LimitType) Enum.Parse(typeof(LimitType), parts[2]);
			}

			// AreLimitsChanged is called twice in one line, so both answers print side by side.
			Console.WriteLine($"limits {Limits(controls)}, changed {controls.AreLimitsChanged()}, changed again {controls.AreLimitsChanged()}");
			foreach (string position in a.Positional)
				Console.WriteLine($"IsCutAway {position}: {controls.IsCutAway((Vector3i) Args.V(position))}");
			if (shrink) controls.ToggleShrink();
			// Operating on the construct unless --away is given; it is cleared after the two
			// frames.
			UserInputInterface.OperatingOn = away ? null : construct;
			for (int i = 1; i <= 2; i++)
				Console.WriteLine($"frame {i}, player {(away ? "away" : "operating")}: UpdateMeshesOncePerFrame {controls.UpdateMeshesOncePerFrame()}, shrink {controls.ShrinkMeshes}, special view {controls.GetSpecialView()}");
			UserInputInterface.OperatingOn = null;
		}

		[Command("ui cutaway", "[--press/--set/--tab ...] [--at x,y,z]: the cutaway screen of a construct's chunk controls, then the limits it set and IsCutAway")]
		public static void Cutaway(string[] args)
		{
			var a = new Args(args);
			string at = a.Option("--at", "5,0,0");
			GuiDisplayer.GetSingleton().CloseAllUis();
			var controls = new HostConstruct().Build().Module<IChunkControls>();
			new CutawayUi(controls).ActivateGui();
			Screens.Show(a.Positional.ToArray());
			Console.WriteLine($"limits {Limits(controls)}; IsCutAway {at}: {controls.IsCutAway((Vector3i) Args.V(at))}");
		}

		/// <summary>
		/// Prints each axis as "letter type line", for example "y LowCut 2.5".
		/// </summary>
		private static string Limits(IChunkControls c) => string.Join(", ", new[] {c.XViewLimits, c.YViewLimits, c.ZViewLimits}.Select((l, i) => $"{"xyz"[i]} {l.LimitType} {l.Line}"));

		private static void PrintChunks(HostChunks chunks, System.Collections.Generic.List<HostBlock> blocks)
		{
			// Prints only the material chunk lists whose key is the runtime id of some block's
			// material; a chunk's block count is the number of blocks whose CM is that chunk.
			foreach (var pair in chunks.D.Where(d => blocks.Any(b => b.Material?.ComponentId.RuntimeId == d.Key)))
				Console.WriteLine($"  {pair.Value[0].GetMaterial().name}: {pair.Value.Count} chunk(s): "
					+ string.Join(", ", pair.Value.Select(c => $"{c.VertCount} vertices in {blocks.Count(b => b.ChunkStuff.CM == c)} block(s), mesh {c.GetMesh().vertexCount}")));
			// Blocks with no chunk or a negative vertex index are skipped; the check below also
			// skips a first index beyond the mesh's vertex count.
			foreach (HostBlock block in blocks.Where(b => b.ChunkStuff.CM != null && b.ChunkStuff.ChunkMeshVertIndex >= 0))
			{
				var mesh = ((SeltaVel.Common.ChunkCreators.Chunks.ChunkMesh) block.ChunkStuff.CM).GetMesh();
				int first = block.ChunkStuff.ChunkMeshVertIndex;
				if (first < mesh.vertexCount)
					Console.WriteLine($"  {block}: vertices {first}+{block.ChunkStuff.ChunkMeshVertCount}, first at {mesh.vertices[first]} colour {ColorName(mesh.colors32[first])}");
			}
		}

		/// <summary>
		/// "x,y,z:colour" as a block of that colour.
		/// </summary>
		public static HostBlock Block(string spec) => new HostBlock(Args.V(spec.Split(':')[0])) {Color = ColorNamed(spec.Split(':').ElementAtOrDefault(1) ?? "white")};

		/// <summary>
		/// Reads the static Color property with exactly this name, for example "red" gives
		/// Color.red; an unknown name leaves GetProperty with null, and the call throws.
		/// </summary>
		public static Color ColorNamed(string name) => (Color) typeof(Color).GetProperty(name, BindingFlags.Public | BindingFlags.Static).GetValue(null);

		/// <summary>
		/// The reverse lookup: returns the first static Color property whose channels differ in sum
		/// by less than 0.01, such as 0.002 + 0 + 0 + 0. If none is that close, it returns the
		/// colour's own ToString.
		/// </summary>
		public static string ColorName(Color color)
		{
			foreach (PropertyInfo p in typeof(Color).GetProperties(BindingFlags.Public | BindingFlags.Static))
			{
				// Static properties of other types become clear here and fail the type test below
				// anyway.
				Color c = p.PropertyType == typeof(Color) ? (Color) p.GetValue(null) : Color.clear;
				if (p.PropertyType == typeof(Color) && Mathf.Abs(c.r - color.r) + Mathf.Abs(c.g - color.g) + Mathf.Abs(c.b - color.b) + Mathf.Abs(c.a - color.a) < 0.01f)
					return p.Name;
			}

			return color.ToString();
		}
	}
}
