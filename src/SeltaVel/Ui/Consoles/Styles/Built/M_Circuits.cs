namespace SeltaVel.Ui.Consoles.Styles.Built
{
	/// <summary>
	/// The circuit board editor: the board, its components, their inputs and outputs, the link
	/// lines and the values on them.
	/// </summary>
	public class M_Circuits
	{
		public readonly StylePlus Board = new StylePlus("Circuits.Board");

		public readonly StylePlus Component = new StylePlus("Circuits.Component");

		public readonly StylePlus InOut = new StylePlus("Circuits.InOut");

		public readonly StylePlus Line = new StylePlus("Circuits.Line");

		public readonly StylePlus Value = new StylePlus("Circuits.Value");
	}
}
