using SeltaVel.Ui.Tips;

namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// The text, tip and icon name of a tab.
	/// </summary>
	public class Content
	{
		public Content(string text, IToolTip tip, string icon = null)
		{
			Text = text;
			Tip = tip;
			Icon = icon;
		}

		public string Text { get; }

		public IToolTip Tip { get; }

		public string Icon { get; }
	}
}
