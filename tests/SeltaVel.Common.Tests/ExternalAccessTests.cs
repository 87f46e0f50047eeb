/*
 * Runs the external-access example, which queues removals for cleared space and additions for
 * filled space, then prints the obscuration check that follows from it.
 */
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class ExternalAccessTests
	{
		[Fact]
		public void ExternalAccessCommandQueuesTheChangesForSpaceClearedAndFilled()
		{
			string output = Run.Example("external-access", "cleared@1,0,2@Air+Visual", "filled@0,0,0@Radar", "--check", "1,0,2@0,0,1");
			Assert.Equal("Removals queued:\n  LocalPosition (1, 0, 2), ChangeType Air, Visual\nAdditions queued:\n  LocalPosition (0, 0, 0), ChangeType Radar\nobscuration check: localPosition (1, 0, 2), localDirection (0, 0, 1), RequiresAccessThrough Air\n", output);
		}
	}
}
