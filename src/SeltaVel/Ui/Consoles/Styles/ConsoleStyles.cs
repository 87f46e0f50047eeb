using SeltaVel.Ui.Consoles.Styles.Built;

namespace SeltaVel.Ui.Consoles.Styles
{
	/// <summary>
	/// The styles the consoles and the HUD draw with.
	/// </summary>
	public class ConsoleStyles
	{
		public static ConsoleStyles Instance { get; } = new ConsoleStyles();

		public BuiltStyles Styles { get; } = new BuiltStyles();
	}
}
