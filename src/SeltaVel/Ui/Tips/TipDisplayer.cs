// Stand-in for the renderer: the tip box; the tip asked for is kept instead of drawn.
namespace SeltaVel.Ui.Tips
{
	/// <summary>
	/// Holds the tip to show this frame.
	/// </summary>
	public class TipDisplayer
	{
		public static TipDisplayer Instance { get; } = new TipDisplayer();

		/// <summary>
		/// The text of the last tip asked for.
		/// </summary>
		public string Current { get; private set; }

		/// <summary>
		/// The key given with the last forced tip.
		/// </summary>
		public string ForcedKey { get; private set; }

		public void SetTip(IToolTip tip)
		{
			Current = tip.Text;
		}

		public void SetTip(string tip)
		{
			Current = tip;
		}

		public void ForceTip(ToolTip tip, string key)
		{
			Current = tip.Text;
			ForcedKey = key;
		}
	}
}
