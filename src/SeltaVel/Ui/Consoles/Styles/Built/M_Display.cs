namespace SeltaVel.Ui.Consoles.Styles.Built
{
	/// <summary>
	/// Plain text in windows.
	/// </summary>
	public class M_Display
	{
		public readonly StylePlus DisplayText = new StylePlus("Display.DisplayText");
	}
}
