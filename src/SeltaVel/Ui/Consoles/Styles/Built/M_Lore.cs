/*
 * Holds two annotation label styles, each a StylePlus created under its own fixed style name.
 */
namespace SeltaVel.Ui.Consoles.Styles.Built
{
	/// <summary>
	/// Annotation labels.
	/// </summary>
	public class M_Lore
	{
		public readonly StylePlus Label_None = new StylePlus("Lore.Label_None");

		public readonly StylePlus Label_Corners = new StylePlus("Lore.Label_Corners");
	}
}
