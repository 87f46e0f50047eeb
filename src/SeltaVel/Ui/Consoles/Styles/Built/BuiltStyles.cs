namespace SeltaVel.Ui.Consoles.Styles.Built
{
	/// <summary>
	/// The built styles, in groups.
	/// </summary>
	public class BuiltStyles
	{
		public readonly M_Segments Segments = new M_Segments();

		public readonly M_Circuits Circuits = new M_Circuits();

		public readonly M_Lore Lore = new M_Lore();

		public readonly M_Display Display = new M_Display();

		public readonly M_Hud Hud = new M_Hud();

		/// <summary>
		/// The side of a HUD key button, in pixels.
		/// </summary>
		public readonly float HudKeyButtonDimension = 32f;
	}
}
