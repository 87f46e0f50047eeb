/*
 * Runs the circles example with arguments read as x, z, radius and team, and checks which bearing
 * ranges each circle loses to its neighbours and which line segments are drawn. Bearings count
 * from +z toward +x, so (3, 0, 4) on circle 0 lies at 36.9 degrees.
 */
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class DrawingTests
	{
		private const string Red = " RGBA(1.000, 0.000, 0.000, 1.000) width 1\n";

		[Fact]
		public void CirclesCommandCutsOutOverlapsAndSkipsACircleInsideAnother()
		{
			string output = Run.Example("circles", "0,0,5,0", "6,0,5,0", "0,0,2,0", "20,0,3,1");
			Assert.Contains("circle 0 at (0.00, 0.00, 0.00) radius 5 team 0: cut out 36.9 to 143.1 degrees\n", output);
			// Circle 2 is skipped for drawing yet still cuts circle 1: with centres 6 apart and
			// radii 5 and 2, the cut spans 270 ± 18.2 degrees.
			Assert.Contains("circle 1 at (6.00, 0.00, 0.00) radius 5 team 0: cut out 216.9 to 323.1 degrees, 251.8 to 288.2 degrees\n", output);
			Assert.Contains("circle 2 at (0.00, 0.00, 0.00) radius 2 team 0: inside another, skipped\n", output);
			Assert.Contains("circle 3 at (20.00, 0.00, 0.00) radius 3 team 1: cut out nothing\n88 lines drawn:\n", output);
			// Circle 0 stops at the first circle's edge, 36.9 degrees, and starts again at 143.1 degrees.
			Assert.Contains("  VectorLines.Line (2.50, 0.00, 4.33) -> (3.00, 0.00, 4.00)" + Red + "  VectorLines.Line (3.00, 0.00, -4.00) -> (2.50, 0.00, -4.33)" + Red, output);
		}

		[Fact]
		public void ACutOutThroughNorthWrapsRoundZeroDegrees()
		{
			string output = Run.Example("circles", "0,0,5,0", "0,6,5,0");
			// The crossings at (4, 3) and (-4, 3) give 53.1 and -53.1 degrees, so the range passes
			// through 0 and the point (0, 0, 5) is never drawn.
			Assert.Contains("circle 0 at (0.00, 0.00, 0.00) radius 5 team 0: cut out 306.9 to 53.1 degrees\n", output);
			Assert.Contains("52 lines drawn:\n  VectorLines.Line (4.00, 0.00, 3.00) -> (4.33, 0.00, 2.50)" + Red, output);
			Assert.Contains("  VectorLines.Line (-4.33, 0.00, 2.50) -> (-4.00, 0.00, 3.00)" + Red, output);
			Assert.DoesNotContain("(0.00, 0.00, 5.00)", output);
		}
	}
}
