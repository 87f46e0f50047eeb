/*
 * Covers how blocks fill per-material mesh chunks, how the moved and recoloured blocks are redrawn
 * one partial update per tick, how a tint fades, which colour each special build view gives a
 * block, and how cut limits hide positions. Chunk contents come back through the host construct's
 * chunk module.
 */
using System;
using System.Linq;
using Example.Host;
using SeltaVel.Common.ChunkCreators;
using SeltaVel.Common.ChunkCreators.Chunks;
using SeltaVel.Constructs.Modules.Main.ChunkControls;
using SeltaVel.Core;
using UnityEngine;
using Xunit;

namespace SeltaVel.Common.Tests
{
	/// <summary>
	/// Chunked block meshes, the build view and the cutaway. Each test starts and ends with fresh
	/// redraw schedulers.
	/// </summary>
	public class MeshTests : IDisposable
	{
		public MeshTests()
		{
			TestTearDown.TearDown();
		}

		public void Dispose()
		{
			TestTearDown.TearDown();
		}

		[Fact]
		public void MeshesCommandFillsChunksPerMaterialThenRecoloursRedrawsAndTints()
		{
			string output = Run.Example("meshes", "metal:30000", "metal:30000", "wood:24", "metal:500", "--recolour", "2:red", "--move", "3:3,2,0", "--tint", "blue:2", "--ticks", "2");
			// 60524 is the sum of every block's vertices: 30000 + 30000 + 24 + 500.
			Assert.Contains("after PerformAll: VertexCount 60524", output);
			// The two 30000 blocks cannot share one chunk, so the 500 block joins the first.
			Assert.Contains("metal: 2 chunk(s): 30500 vertices in 2 block(s), mesh 30500, 30000 vertices in 1 block(s), mesh 30000", output);
			Assert.Contains("wood: 1 chunk(s): 24 vertices in 1 block(s), mesh 24", output);
			string[] ticks = output.Split("tick ");
			// One partial update a tick: the moved block first, the recoloured one next.
			Assert.Contains("block at (3.00, 2.00, 0.00): vertices 30000+500, first at (3.00, 2.00, 0.00)", ticks[1]);
			Assert.Contains("block at (2.00, 0.00, 0.00): vertices 0+24, first at (2.00, 0.00, 0.00) colour white", ticks[1]);
			Assert.Contains("block at (2.00, 0.00, 0.00): vertices 0+24, first at (2.00, 0.00, 0.00) colour red", ticks[2]);
			// A quarter of the two seconds has gone after the first tick of 0.5 s.
			Assert.Contains("fading tint RGBA(0.250, 0.250, 1.000, 1.000), done False", ticks[1]);
			// After the second 0.5 s tick half the time has gone, so the tint is halfway from blue
			// to white.
			Assert.Contains("Graphics.DrawMesh \"\" 24 vertices at (0.00, 0.00, 0.00) material \"wood\" layer 0 colour RGBA(0.500, 0.500, 1.000, 1.000)", ticks[2]);
		}

		[Fact]
		public void AChunkTakesPartsWhileTheirVerticesStayUnder59000()
		{
			// Builds one block per vertex count along x, all metal, and returns the chunk module
			// so its chunks can be read per material id.
			HostChunks Chunks(params int[] vertices)
			{
				var construct = new HostConstruct().Build(vertices.Select((v, i) => new HostBlock(new Vector3(i, 0, 0)).WithMesh(v, "metal")));
				return (HostChunks) construct.Module<IChunks>();
			}

			int metal = HostBlock.MaterialNamed("metal").ComponentId.RuntimeId;
			// 58998 + 1 = 58999 fits one chunk, but 58999 + 1 reaches 59000 and forces a second.
			Assert.Single(Chunks(58998, 1).D[metal]);
			Assert.Equal(new[] {58999, 1}, Chunks(58999, 1).D[metal].Select(c => c.VertCount));
		}

		[Fact]
		public void EachSpecialViewColoursByItsOwnPropertyAndHidesWhatItsFlagsSay()
		{
			var block = new HostBlock(Vector3.zero) {Color = Color.red};
			block.ViewColors[SpecialBuildView.Weight] = Color.green;
			block.ViewColors[SpecialBuildView.Surface] = Color.blue;
			block.ViewColors[SpecialBuildView.Cost] = Color.yellow;
			// Before the block enters a mesh maker, the chunk mesh and the carried objects both
			// give a view's colour; Room gives white and Mimic black there.
			Assert.Equal((Color32) Color.green, ChunkMesh.ColorLogic(block, SpecialBuildView.Weight));
			Assert.Equal((Color32) Color.blue, ChunkMesh.ColorLogic(block, SpecialBuildView.Surface));
			Assert.Equal(Color.blue, CarriedObjects.CarriedObjects.ColorLogic(block, SpecialBuildView.Surface));
			Assert.Equal(Color.white, CarriedObjects.CarriedObjects.ColorLogic(block, SpecialBuildView.Room));
			Assert.Equal(Color.black, CarriedObjects.CarriedObjects.ColorLogic(block, SpecialBuildView.Mimic));
			// Once the block is in a mesh maker, the plain view gives black and carried objects
			// give black even for Weight, while the chunk mesh keeps the view colour until the
			// block is dead.
			block.ChunkStuff.InMeshMaker();
			Assert.Equal((Color32) Color.black, ChunkMesh.ColorLogic(block, SpecialBuildView.None));
			Assert.Equal((Color32) Color.green, ChunkMesh.ColorLogic(block, SpecialBuildView.Weight));
			Assert.Equal(Color.black, CarriedObjects.CarriedObjects.ColorLogic(block, SpecialBuildView.Weight));
			block.Dead = true;
			Assert.Equal((Color32) Color.black, ChunkMesh.ColorLogic(block, SpecialBuildView.Weight));
		}

		[Fact]
		public void BuildViewCyclesTheViewsAndCutsAwayOnAnyAxis()
		{
			string output = Run.Example("buildview", "--limit", "x:3:HighCut", "--limit", "y:-1:LowCut", "2,0,0", "3,0,0", "2,-1,0", "--away", "--shrink");
			// Carriage returns are stripped so the joined lines match on any line ending.
			Assert.Contains(string.Join("\n", new[] {"Weight", "Drag", "NoStructural", "Important", "Surface", "Mimic", "None"}.Select(v => "ToggleSpecialView: " + v)), output.Replace("\r", ""));
			Assert.Contains("SetSpecialView(Room), then ToggleSpecialView: Room", output);
			// x HighCut at 3 hides x = 3 and y LowCut at -1 hides y = -1, while (2, 0, 0) passes
			// both.
			Assert.Contains("IsCutAway 2,0,0: False", output);
			Assert.Contains("IsCutAway 3,0,0: True", output);
			Assert.Contains("IsCutAway 2,-1,0: True", output);
			Assert.Contains("frame 1, player away: UpdateMeshesOncePerFrame True, shrink False, special view Room", output);
			Assert.Contains("frame 2, player away: UpdateMeshesOncePerFrame True, shrink False, special view None", output);
		}

		[Fact]
		public void CutawayScreenSetsTheLimitsFromItsSliderAndDropDown()
		{
			string output = Run.Example("ui", "cutaway", "--set", "Down up cutter", "2", "--set", "#4", "Cut below", "--at", "0,2,0");
			Assert.Contains("#3 [slider] Down up cutter 2m = 2 (-100 .. 100)", output);
			Assert.Contains("#4 [choice] Cut below (Cutting off / Cut above / Cut below)", output);
			// The slider set y's line to 2 and the drop-down set LowCut, so a block at y = 2 is
			// hidden.
			Assert.Contains("limits x Off 0, y LowCut 2, z Off 0; IsCutAway 0,2,0: True", output);
		}

		[Fact]
		public void ALimitHidesThePositionOnItsLineForEitherCutAndNothingWhenOff()
		{
			var limits = new Limits(1) {Line = 2};
			// With the limit Off, even a position on the line stays shown.
			Assert.False(limits.IsHidden(2));
			limits.LimitType = LimitType.HighCut;
			// HighCut hides the line and above, so 2 is hidden and 1.9 is not; LowCut hides the
			// line and below, so 2.1 is shown.
			Assert.True(limits.IsHidden(2) && !limits.IsHidden(1.9f));
			limits.LimitType = LimitType.LowCut;
			Assert.True(limits.IsHidden(2) && !limits.IsHidden(2.1f));
		}
	}
}
