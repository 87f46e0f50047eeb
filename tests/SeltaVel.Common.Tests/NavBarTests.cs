/*
 * Checks the navigation bar's compass and object labels drawn by bearing, and the icon names that
 * the icons example looks up.
 */
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class NavBarTests
	{
		[Fact]
		public void NavBarCommandDrawsTheCompassAndObjectsByBearing()
		{
			string output = Run.Example("navbar", "30", "60", "ship@0,0,100", "base@-50,0,-50");
			Assert.Contains("heading 30, field of view 60, screen width 1920:\n  GUI.Label (x:0.00, y:10.00, width:40.00, height:30.00) \"N\"", output);
			// 1920 pixels over 60 degrees is 32 per degree, so E at 90 lands at 2880 and S at 180
			// at 5760.
			Assert.Contains("GUI.Label (x:2880.00, y:10.00, width:40.00, height:30.00) \"E\"", output);
			Assert.Contains("GUI.Label (x:5760.00, y:10.00, width:40.00, height:30.00) \"S\"", output);
			Assert.Contains("GUI.Label (x:0.00, y:10.00, width:40.00, height:30.00) \"ship\" style \"centredsmallnoimage\" color RGBA(1.000, 0.000, 0.000, 1.000)", output);
			// The base at (-50, -50) lies at bearing -135, so its label sits at -135 × 32 = -4320.
			Assert.Contains("GUI.Label (x:-4320.00, y:10.00, width:40.00, height:30.00) \"base\" style \"centredsmallnoimage\" color RGBA(0.000, 1.000, 0.000, 1.000)", output);
		}

		[Fact]
		public void IconsCommandFindsTheIconsAsPlaceholders()
		{
			string output = Run.Example("icons", "Engine", "WaterRaiseSail_Key", "Ammo");
			Assert.Equal("GetIcon(Engine): \"consumables-power3\" 1x1\nWaterRaiseSail_Key: \"ttWinchUp\" 1x1\nAmmo: \"consumables-ammo2\" 1x1\n", output);
		}
	}
}
