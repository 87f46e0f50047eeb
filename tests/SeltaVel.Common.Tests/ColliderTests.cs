/*
 * Tests how blocks are grouped into big colliders, how each collider splits its cells into boxes
 * of one colour, and how those boxes sit in a low-detail chunk that is rebuilt after a change. The
 * command test reads the printed state over several ticks. The other two build a host construct,
 * remove a block and read the collider storage directly.
 */
using System;
using System.Linq;
using Example.Host;
using SeltaVel.Common.Colliders;
using SeltaVel.Core;
using UnityEngine;
using Xunit;

namespace SeltaVel.Common.Tests
{
	/// <summary>
	/// Colliders and low-detail boxes. Each test starts and ends with fresh redraw schedulers.
	/// </summary>
	public class ColliderTests : IDisposable
	{
		public ColliderTests()
		{
			TestTearDown.TearDown();
		}

		public void Dispose()
		{
			TestTearDown.TearDown();
		}

		[Fact]
		public void CollidersCommandGrowsCollidersMergesBoxesAndRebuildsTheChunkAfterAChange()
		{
			string output = Run.Example("colliders", "5,0,0:red", "6,0,0:red", "7,0,0:blue", "0,2,0:green", "0,3,0:green", "--recolour", "6,0,0:blue", "--ticks", "2");
			// Cells 5 to 6 of an even box start at 5, so block 7 grows the same collider.
			Assert.Contains("collider at (6.00, 0.00, 0.00) scale (3, 1, 1), cells (5, 0, 0) to (7, 0, 0): boxes (5, 0, 0)-(6, 0, 0) red, (7, 0, 0)-(7, 0, 0) blue", output);
			Assert.Contains("collider at (0.00, 2.50, 0.00) scale (1, 2, 1), cells (0, 2, 0) to (0, 3, 0): boxes (0, 2, 0)-(0, 3, 0) green", output);
			string[] ticks = output.Split("tick ");
			Assert.Contains("low-detail chunk: 3 boxes of 2000, dirty 0", ticks[0]);
			Assert.Contains("72 vertices", ticks[1]);
			// Recolouring 6 to blue moves it into the blue box. The chunk is dirty in the tick of
			// the rebuild and clean again in the next.
			Assert.Contains("boxes (5, 0, 0)-(5, 0, 0) red, (6, 0, 0)-(7, 0, 0) blue", ticks[1]);
			Assert.Contains("dirty 10", ticks[1]);
			Assert.Contains("dirty 0", ticks[2]);
			Assert.Contains("dummy collider extended right: at (0.50, 0.00, 0.00) scale (2, 1, 1) volume 2, cells (0, 0, 0) (1, 0, 0)", output);
			Assert.Contains("dummy collider extended up: at (0.50, 0.50, 0.00) scale (2, 2, 1) volume 2, cells (0, 0, 0) (0, 1, 0)", output);
			Assert.Contains("handler: 3 colliders, enabled False, layer Default; dummy enabled False", output);
			// SetEnabled gives True when it changes the state and False when it is repeated.
			Assert.Contains("SetEnabled(true): True; again: False; colliders enabled True True True", output);
			Assert.Contains("SetLayer(8): colliders on layers 8 8 8", output);
			Assert.Contains("dummy removed: 2 colliders", output);
		}

		[Fact]
		public void ColoursWithinTheToleranceMergeAndAnEmptyCellEndsARun()
		{
			var blocks = new[] {Color.red, new Color(0.95f, 0f, 0f, 1f), new Color(0.92f, 0f, 0f, 1f), Color.blue, Color.blue, Color.blue}
				.Select((c, i) => new HostBlock(new Vector3(i, 0, 0)) {Color = c}).ToList();
			var construct = new HostConstruct().Build(blocks);
			// All six blocks touch, so Single expects one collider; that same object is read again
			// after the removal.
			IBigCollider collider = ((HostColliders) construct.Module<IColliders>()).ColliderStorage.ColliderList.Single();
			construct.RemoveBlock(blocks[4]);
			HostGame.Tick(0.1f, construct);
			// The three reds, at most 0.08 apart, merge into 0-2, while blue 3 and blue 5 become
			// separate boxes because cell 4 is now empty.
			Assert.Equal("(0, 0, 0)-(2, 0, 0) (3, 0, 0)-(3, 0, 0) (5, 0, 0)-(5, 0, 0)", string.Join(" ", collider.Boxes.Select(b => $"{b.LpStart}-{b.LpEnd}")));
		}

		[Fact]
		public void ARemovedColliderTakesItsBoxesOutOfTheChunk()
		{
			var blocks = new[] {new HostBlock(new Vector3(0, 0, 0)), new HostBlock(new Vector3(3, 0, 0))};
			var construct = new HostConstruct().Build(blocks);
			var chunk = ((HostColliders) construct.Module<IColliders>()).ColliderStorage.ColliderList[0].Boxes[0].Chunk;
			Assert.Equal(2, chunk.BoxCount);
			// No tick runs between the removal and the checks, so the chunk's box count drops
			// straight away, and one collider remains.
			construct.RemoveBlock(blocks[1]);
			Assert.Equal(1, chunk.BoxCount);
			Assert.Single(((HostColliders) construct.Module<IColliders>()).ColliderStorage.ColliderList);
		}
	}
}
