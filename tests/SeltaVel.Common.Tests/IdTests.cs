/*
 * Checks that ids follow the last one set, 10 giving 11, and carry over through saved byte data.
 */
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class IdTests
	{
		[Fact]
		public void IdsCommandChecksOutIdsAfterTheLastOneSetAndKeepsThemInTheByteData()
		{
			string output = Run.Example("ids", "3", "10");
			Assert.Contains("ids checked out: 2 3 4\nafter SetTheLastUniqueId(10): 11 12 13\nafter saving and loading the byte data into a new construct: 14\n", output);
		}
	}
}
