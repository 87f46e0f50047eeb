/*
 * Runs the example's profile command with four colours, a list after the separator, a slot, an
 * over-long name and two flag URLs, and checks the printed cache, slot names and flag sources.
 */
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class ProfileTests
	{
		[Fact]
		public void ProfileCommandRestoresCachedColoursCapsNamesAndLoadsFlags()
		{
			string output = Run.Example("profile", "1,0,0", "0,1,0", "0,0,1", "1,1,1", "--", "0,0,0", "--slot", "2", "--name", "A fleet name longer than sixteen", "--large", "http://host/large.png", "--small", "http://host/small.png");
			string cached = "RGBA(1.000, 0.000, 0.000, 1.000) RGBA(0.000, 1.000, 0.000, 1.000) RGBA(0.000, 0.000, 1.000, 1.000) RGBA(1.000, 1.000, 1.000, 1.000)";
			Assert.Contains($"CacheOurColors(2): slot 2 holds {cached}\nfleet colours set again: RGBA(0.000, 0.000, 0.000, 1.000) RGBA(0.000, 1.000, 0.000, 1.000)", output);
			Assert.Contains($"ApplyTheCache(2): {cached}\n", output);
			// The name is cut to its first 16 characters; slot 0 is listed as protected.
			Assert.Contains("0 \"Custom 0\" (protected), 1 \"Custom 1\", 2 \"A fleet name lon\", 3 \"Custom 3\"", output);
			Assert.Contains("flag image loaded: large \"http://host/large.png\", small \"http://host/small.png\"\nflag sources: large \"http://host/large.png\", small \"http://host/small.png\"", output);
		}
	}
}
