/*
 * Runs the mode-change example and checks that the three phases run in order while the scene
 * change screen is shown, and that it is hidden afterwards.
 */
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class ModeTests
	{
		[Fact]
		public void ModeChangeCommandRunsThePhasesInOrder()
		{
			string output = Run.Example("mode-change");
			Assert.Equal("GameEvents.SceneChange raised\nPriorToChange (scene change screen shown: True)\nAwakeFromChange (scene change screen shown: True)\nStartFromChange (scene change screen shown: True)\nafter the change: IsChanging False, scene change screen shown: False\n", output);
		}

		[Fact]
		public void APhaseThatThrowsIsLoggedAndTheLaterPhasesStillRun()
		{
			string output = Run.Example("mode-change", "--fail", "prior");
			// A throw from the prior phase is logged as an error and does not stop the awake and
			// start phases or leave IsChanging set.
			Assert.Contains("PriorToChange (scene change screen shown: True)\n[Error] Unhandled exception in DoPrior() when trying to change game mode.: InvalidOperationException: PriorToChange failed\nAwakeFromChange (scene change screen shown: True)\nStartFromChange (scene change screen shown: True)\nafter the change: IsChanging False, scene change screen shown: False\n", output);
		}
	}
}
