namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// How a console is shown.
	/// </summary>
	public class GuiSettings
	{
		/// <summary>
		/// Blur the game behind the windows.
		/// </summary>
		public bool ApplyBlur;

		/// <summary>
		/// Close the console with the Q key.
		/// </summary>
		public bool QGui;
	}
}
