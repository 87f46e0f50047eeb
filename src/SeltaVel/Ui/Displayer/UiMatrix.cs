// Stand-in for the renderer: the GUI scaling matrix; nothing is drawn, so there is nothing to scale.
namespace SeltaVel.Ui.Displayer
{
	public static class UiMatrix
	{
		/// <summary>
		/// Switches drawing to unscaled screen pixels.
		/// </summary>
		public static void Unscale()
		{
		}

		/// <summary>
		/// Restores the scaling in use before Unscale.
		/// </summary>
		public static void RevertChange()
		{
		}
	}
}
