/*
 * Drives the "carried" example command and checks the line it prints for each carried object. That
 * line says whether the object is kept, shown, hidden, clipped by the cutaway or destroyed, and
 * gives its scale, position and how often its callback ran. Objects are given as name@x,y,z, with
 * settings after a colon. Options such as --lod, --view, --limit, --kill, --delete, --shrink and
 * --dummy change the level of detail, the view, the cutaway, the block's state and the kind of
 * reference. Where a block is deleted, the text is split on the deletion message so the state
 * before and after can be checked apart.
 */
using System;
using SeltaVel.Core;
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class CarriedTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test and disposes it afterwards, so TestTearDown
		/// runs both before and after every test here.
		/// </summary>
		public CarriedTests()
		{
			TestTearDown.TearDown();
		}

		public void Dispose()
		{
			TestTearDown.TearDown();
		}

		[Fact]
		public void CarriedCommandKeepsShowsAndHidesObjectsAndRemovesThemWithTheirBlock()
		{
			string output = Run.Example("carried", "a@0,0,0", "b@1,0,0:lod=2", "e@5,0,0", "f@0,0,0:rules=NotInCarrierChecking", "--lod", "1", "--limit", "x:4:HighCut", "--delete", "0,0,0", "--shrink");
			// runs[0] is everything printed before block 0,0,0 is deleted and runs[1] everything
			// after; if the message were missing, reading runs[1] would throw
			// IndexOutOfRangeException and fail the test.
			string[] runs = output.Split("block at 0,0,0 deleted");
			// a and f both sit at 0,0,0, but only a, with the default rules, is kept and shrunk to
			// 0.40; f, with NotInCarrierChecking, stays at scale 1.00 and is not kept.
			Assert.Contains("a (CarriedObjectReference, lod 0, DestroyWhenBlockRemovedDeactivateWhenBlockDead): kept, shown, scale (0.40, 0.40, 0.40), at (0.00, 0.00, 0.00), callback ran 1 times", runs[0]);
			// b asks for lod 2 while --lod 1 is set, so it is expected hidden; e at x 5 lies past
			// the x:4 HighCut limit and is clipped.
			Assert.Contains("b (CarriedObjectReference, lod 2, DestroyWhenBlockRemovedDeactivateWhenBlockDead): kept, hidden, scale", runs[0]);
			Assert.Contains("e (CarriedObjectReference, lod 0, DestroyWhenBlockRemovedDeactivateWhenBlockDead): kept, hidden, clipped by the cutaway", runs[0]);
			Assert.Contains("f (CarriedObjectReference, lod 0, NotInCarrierChecking): not kept, shown, scale (1.00, 1.00, 1.00)", runs[0]);
			// After the deletion a is destroyed, and its callback count is still 1, so the
			// deletion does not run it again.
			Assert.Contains("a (CarriedObjectReference, lod 0, DestroyWhenBlockRemovedDeactivateWhenBlockDead): not kept, destroyed, callback ran 1 times", runs[1]);
		}

		[Fact]
		public void VisibilityFollowsTheViewTheBlockLifeAndTheCutaway()
		{
			// c and d both sit at 1,0,0, yet under the Mimic view c is hidden while d, given stay,
			// is shown.
			string output = Run.Example("carried", "c@1,0,0", "d@1,0,0:stay", "--view", "Mimic");
			Assert.Contains("c (CarriedObjectReference, lod 0, DestroyWhenBlockRemovedDeactivateWhenBlockDead): kept, hidden", output);
			Assert.Contains("d (CarriedObjectReference, lod 0, DestroyWhenBlockRemovedDeactivateWhenBlockDead): kept, shown", output);
			// --kill leaves block 0,0,0 dead rather than removed. So a, whose rules include
			// DeactivateWhenBlockDead, is hidden, while b, with DestroyWhenBlockRemoved alone,
			// stays shown. With the cutaway at x:2, g at exactly x 2 is already clipped, and e
			// escapes only through noclip.
			output = Run.Example("carried", "a@0,0,0", "b@0,0,0:rules=DestroyWhenBlockRemoved", "e@2,0,0:noclip", "g@2,0,0", "--kill", "0,0,0", "--limit", "x:2:HighCut");
			Assert.Contains("a (CarriedObjectReference, lod 0, DestroyWhenBlockRemovedDeactivateWhenBlockDead): kept, hidden", output);
			Assert.Contains("b (CarriedObjectReference, lod 0, DestroyWhenBlockRemoved): kept, shown", output);
			Assert.Contains("e (CarriedObjectReference, lod 0, DestroyWhenBlockRemovedDeactivateWhenBlockDead): kept, shown", output);
			Assert.Contains("g (CarriedObjectReference, lod 0, DestroyWhenBlockRemovedDeactivateWhenBlockDead): kept, hidden, clipped by the cutaway", output);
		}

		[Fact]
		public void DummyReferencesUnderUnitTestingAlwaysRunTheirCallbacksAndLeaveWithTheirBlock()
		{
			// The same a and b as in the first test, but --dummy makes them
			// DummyCarriedObjectReference.
			string output = Run.Example("carried", "a@0,0,0", "b@1,0,0:lod=2", "--lod", "1", "--delete", "0,0,0", "--dummy");
			string[] runs = output.Split("block at 0,0,0 deleted");
			// Unlike the first test, b stays shown despite --lod 1, and its callback runs.
			Assert.Contains("b (DummyCarriedObjectReference, lod 2, DestroyWhenBlockRemovedDeactivateWhenBlockDead): kept, shown, callback ran 1 times", runs[0]);
			// After block 0,0,0 is deleted, a is no longer kept but is expected shown rather than
			// destroyed, and b's callback has run a second time.
			Assert.Contains("a (DummyCarriedObjectReference, lod 0, DestroyWhenBlockRemovedDeactivateWhenBlockDead): not kept, shown, callback ran 1 times", runs[1]);
			Assert.Contains("b (DummyCarriedObjectReference, lod 2, DestroyWhenBlockRemovedDeactivateWhenBlockDead): kept, shown, callback ran 2 times", runs[1]);
		}
	}
}
