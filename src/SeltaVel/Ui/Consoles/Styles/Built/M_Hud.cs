namespace SeltaVel.Ui.Consoles.Styles.Built
{
	/// <summary>
	/// The heads-up display.
	/// </summary>
	public class M_Hud
	{
		/// <summary>
		/// The gap kept between the HUD and the screen edge, in pixels.
		/// </summary>
		public readonly int BorderPixels = 10;

		public readonly StylePlus VehicleControls = new StylePlus("Hud.VehicleControls");
	}
}
