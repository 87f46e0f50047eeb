/*
 * Checks part flags and highlight numbers in two ways. One runs the example's status command
 * across a per-second update, a selection and two later 5-per-second updates. The other calls
 * ShaderFlagHelper.Convert directly with the shared warning-highlight setting briefly changed.
 */
using SeltaVel.Common.StatusChecking;
using SeltaVel.PlayerProfiles;
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class StatusTests
	{
		[Fact]
		public void StatusCommandFlagsThePartsThenTheSelectionsThenClearsThem()
		{
			// Each positional argument gives one part's entries, semicolon-separated; part 1
			// reports nothing. Node 1 with components 0,2 and part 2 are then selected.
			string output = Run.Example("status", "error=Overheated;warning=Low fuel", "ok", "warning=No ammo", "--node", "1", "--components", "0,2", "--select", "2");
			Assert.Contains("after RunOncePerSecond (build mode False, warning highlights Always):\n  part 0: flags Issue, Warning, highlight 3, last changed in build mode False, description \"Overheated / Low fuel\"\n  part 1: flags None, highlight 0, last changed in build mode False, description \"\"\n  part 2: flags Issue, highlight 1", output);
			// Selection adds Connected to all three parts, lowering part 0 from 3 to 2.
			Assert.Contains("after selecting node 1 with components 0,2 part 2:\n  part 0: flags Issue, Warning, Connected, highlight 2,", output);
			Assert.Contains("  part 1: flags Connected, highlight 2,", output);
			Assert.Contains("  part 2: flags Issue, Connected, MouseOver, highlight 4,", output);
			Assert.Contains("after Run5PerSecond 0.1 s later:\n  part 0: flags Issue, Warning, Connected,", output);
			// By 0.3 s the selection flags are gone and part 0 is back at highlight 3.
			Assert.Contains("after Run5PerSecond 0.3 s later:\n  part 0: flags Issue, Warning, highlight 3,", output);
			Assert.Contains("  part 2: flags Issue, highlight 1, last changed in build mode False, description \"No ammo\"", output);
		}

		[Fact]
		public void TheSelectionIsClearedInBuildModeWhenBuilding()
		{
			// With building on, a cleared part records that it last changed in build mode.
			string output = Run.Example("status", "ok", "--building", "--select", "0");
			Assert.Contains("after Run5PerSecond 0.3 s later:\n  part 0: flags None, highlight 0, last changed in build mode True", output);
		}

		/// <summary>
		/// Precedence runs UnsafeConnection (5), MouseOver (4), Connected (2), then Warning with
		/// Issue (3); Never gives 0, and Building shows Issue only while building.
		/// </summary>
		[Theory]
		[InlineData(ShaderFlagCollection.UnsafeConnection | ShaderFlagCollection.MouseOver, HighlightOption.Always, false, 5)]
		[InlineData(ShaderFlagCollection.MouseOver | ShaderFlagCollection.Connected | ShaderFlagCollection.Warning, HighlightOption.Always, false, 4)]
		[InlineData(ShaderFlagCollection.Connected | ShaderFlagCollection.Warning | ShaderFlagCollection.Issue, HighlightOption.Always, false, 2)]
		[InlineData(ShaderFlagCollection.Warning | ShaderFlagCollection.Issue, HighlightOption.Always, false, 3)]
		[InlineData(ShaderFlagCollection.Warning | ShaderFlagCollection.Issue, HighlightOption.Never, true, 0)]
		[InlineData(ShaderFlagCollection.Warning, HighlightOption.Building, false, 0)]
		[InlineData(ShaderFlagCollection.Issue, HighlightOption.Building, true, 1)]
		[InlineData(ShaderFlagCollection.Issue, HighlightOption.Building, false, 0)]
		public void TheHighlightFollowsTheFlagOfHighestPrecedenceAndTheWarningSetting(ShaderFlagCollection flags, HighlightOption option, bool building, int highlight)
		{
			var options = ProfileManager.Instance.GetModule<MUi>();
			var old = options.WarningHighlights;
			// The setting is shared profile state, so finally restores it for later tests.
			options.WarningHighlights = option;
			try
			{
				Assert.Equal(highlight, ShaderFlagHelper.Convert(flags, building));
			}
			finally
			{
				options.WarningHighlights = old;
			}
		}
	}
}
