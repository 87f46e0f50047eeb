/*
 * Runs the moving-parts example and checks how parts group onto shared axes and how far each axis
 * turns per tick, before and after one part's speed is changed.
 */
using System;
using SeltaVel.Core;
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class MovingPartTests : IDisposable
	{
		public MovingPartTests()
		{
			TestTearDown.TearDown();
		}

		public void Dispose()
		{
			TestTearDown.TearDown();
		}

		[Fact]
		public void MovingPartsCommandGroupsPartsOnAxesAndTurnsThem()
		{
			string output = Run.Example("moving-parts", "0,0,0:x:speed=90:metal", "3,0,0:x:speed=90:metal", "0,2,0:x:speed=90:metal", "1,1,0:y:angle=45:wood", "1,5,0:y:angle=45:wood", "--ticks", "2", "--change", "1:speed=30");
			string[] runs = output.Split("part 1 set to speed=30");
			// Parts on one line along the axis share it; another line, axis or motion makes another.
			Assert.Contains("axis 0: through (0, 0, 0) along (1, 0, 0), material metal, Speed 90: parts 0 1", runs[0]);
			Assert.Contains("axis 1: through (0, 2, 0) along (1, 0, 0), material metal, Speed 90: parts 2", runs[0]);
			Assert.Contains("axis 2: through (1, 0, 0) along (0, 1, 0), material wood, Angle 45: parts 3 4", runs[0]);
			// Two ticks at speed 90 give 18 degrees; an angle axis holds at 45.
			Assert.Contains("tick 2: axis 0 at 18 degrees, axis 1 at 18 degrees, axis 2 at 45 degrees", runs[0]);
			// Changing part 1 splits it off onto its own axis.
			Assert.Contains("axis 0: through (0, 0, 0) along (1, 0, 0), material metal, Speed 90: parts 0", runs[1]);
			Assert.Contains("axis 1: through (0, 0, 0) along (1, 0, 0), material metal, Speed 30: parts 1", runs[1]);
			// Axis 0 goes on from 18 to 36, while the split-off axis at speed 30 reaches 6 after
			// two ticks.
			Assert.Contains("tick 2: axis 0 at 36 degrees, axis 1 at 6 degrees, axis 2 at 36 degrees, axis 3 at 45 degrees", runs[1]);
		}
	}
}
