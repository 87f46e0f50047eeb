/*
 * Covers annotations in three ways: printed output of the lore example, the annotation screens
 * driven through the ui example, and the closest-frame flag tested directly on a frame timer.
 * Screen tests close every screen on the shared displayer before asserting.
 */
using Example.Host;
using SeltaVel.Common.Lore;
using SeltaVel.Core.Timing;
using SeltaVel.Ui.Displayer;
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class LoreTests
	{
		[Fact]
		public void LoreCommandHoldsDrawsRemovesAndTogglesAnnotations()
		{
			// Each annotation argument holds position, comment, label, text and line colours,
			// visibility flags, disabling mode and label style, and any part may be left off.
			string output = Run.Example("lore", "1,2,3:Main gun:White,Black,Red:OutsideOfBuildMode+Always:Destroy:Corners", "0,0,-5:Bridge", "--remove", "1", "--toggle");
			Assert.Contains("annotations held: 2, AllowLore True\n  #1 at (1, 2, 3) \"Main gun\": label White RGBA(1.000, 1.000, 1.000, 1.000), text Black RGBA(0.000, 0.000, 0.000, 1.000), line Red RGBA(1.000, 0.000, 0.000, 1.000); label Corners at distance 10; disabling Destroy; visible: OutsideOfBuildMode True, AllTeams False, Always True\n", output);
			// Parts left off fall back to a Green line, label style None, disabling Disable and
			// visibility for all teams.
			Assert.Contains("  #2 at (0, 0, -5) \"Bridge\": label White RGBA(1.000, 1.000, 1.000, 1.000), text Black RGBA(0.000, 0.000, 0.000, 1.000), line Green RGBA(0.000, 1.000, 0.000, 1.000); label None at distance 10; disabling Disable; visible: OutsideOfBuildMode True, AllTeams True, Always False\n", output);
			// With label distance 10, the leader runs from 10 above the point at (1, 2, 3) down to
			// it, a 0.25 circle marks the point, and a width 1 line runs sideways from the top.
			Assert.Contains("  StylePlus.Rect (x:925.75, y:262.98, width:56.00, height:16.00) \"Main gun\" style \"Lore.Label_Corners\" background RGBA(1.000, 1.000, 1.000, 1.000) text RGBA(0.000, 0.000, 0.000, 1.000)\n"
				+ "  VectorLines.Line (1.00, 12.00, 3.00) -> (1.00, 2.00, 3.00) RGBA(1.000, 0.000, 0.000, 1.000) width 2\n"
				+ "  VectorLines.Circle (1.00, 2.00, 3.00) radius 0.25 RGBA(1.000, 0.000, 0.000, 1.000) normal (0.00, 0.00, 1.00) width 2\n"
				+ "  VectorLines.Line (1.00, 12.00, 3.00) -> (-1.00, 12.00, 3.00) RGBA(1.000, 0.000, 0.000, 1.000) width 1\n", output);
			// An annotation set to Disable gets the press-L hint appended to its label.
			Assert.Contains("\"Bridge\\n<color=red><i>Press <b>L</b> to disable</i></color>\" style \"Lore.Label_None\"", output);
			// Removing #1 renumbers the remaining annotation as #1.
			Assert.Contains("after Remove(#1):\nannotations held: 1, AllowLore True\n  #1 at (0, 0, -5) \"Bridge\"", output);
			Assert.EndsWith("after ToggleLore:\nannotations held: 1, AllowLore False\n  #1 at (0, 0, -5) \"Bridge\": label White RGBA(1.000, 1.000, 1.000, 1.000), text Black RGBA(0.000, 0.000, 0.000, 1.000), line Green RGBA(0.000, 1.000, 0.000, 1.000); label None at distance 10; disabling Disable; visible: OutsideOfBuildMode True, AllTeams True, Always False\n", output);
		}

		[Fact]
		public void AnnotationScreenAddsAndRemovesAnnotations()
		{
			string output = Run.Example("ui", "lore", "1,2,3:Main gun", "--press", "Add new annotation", "--press", "Remove annotation");
			// Closed before the asserts so a failing assert cannot leave screens open for later
			// tests.
			GuiDisplayer.GetSingleton().CloseAllUis();
			// Each annotation takes 14 controls, so a second one starts its list at #15 and the
			// Add button follows the last.
			Assert.Contains("-- #1 --\n#1 [slider] Right(+) Left(-) 1m = 1 (-3 .. 3)\n#2 [slider] Up(+) Down(-) 2m = 2 (0 .. 4)\n", output);
			Assert.Contains("#13 [text] Comment = \"Main gun\"\n#14 [button] Remove annotation\n-- #2 --\n", output);
			Assert.Contains("#27 [text] Comment = \"Comment\"\n#28 [button] Remove annotation\n#29 [button] Add new annotation\n", output);
			// The Remove press took the first annotation, Main gun, leaving the one added with the
			// default comment.
			Assert.EndsWith("#13 [text] Comment = \"Comment\"\n#14 [button] Remove annotation\n#15 [button] Add new annotation\nannotations held: 1\n", output);
		}

		[Fact]
		public void SingleAnnotationScreenEditsTheAnnotationWithinTheConstruct()
		{
			string output = Run.Example("ui", "lore-single", "1,2,3:Main gun", "--set", "#1", "7", "--set", "Comment", "Aft gun", "--set", "#5", "Label bright red", "--press", "Visible always");
			GuiDisplayer.GetSingleton().CloseAllUis();
			Assert.Contains("=== Annotation Creator ===", output);
			Assert.Contains("#9 [choice] Disabling: on (Disabling: off / Disabling: on / Disabling: destroy)\n#10 [toggle] Visible outside of build mode? = on\n", output);
			// Setting slider #1 to 7 moved x only to 3, the top of its -3 .. 3 range.
			Assert.EndsWith("at (3, 2, 3) \"Aft gun\": label Red RGBA(1.000, 0.000, 0.000, 1.000), text Black RGBA(0.000, 0.000, 0.000, 1.000), line Green RGBA(0.000, 1.000, 0.000, 1.000); label None at distance 10; disabling Disable; visible: OutsideOfBuildMode True, AllTeams True, Always True\n", output);
		}

		[Fact]
		public void AnAnnotationStaysClosestForOneFrameAfterItIsMarked()
		{
			var lore = new Lore.Lore();
			HostGame.Tick(0.02f);
			// The closest flag is marked with the frame counter after the first tick; it reads
			// true one tick later and false the tick after that.
			lore.IsClosestFrame = GameTimer.Instance.FrameCounterUpdate;
			HostGame.Tick(0.02f);
			Assert.True(lore.IsClosest);
			HostGame.Tick(0.02f);
			Assert.False(lore.IsClosest);
		}
	}
}
