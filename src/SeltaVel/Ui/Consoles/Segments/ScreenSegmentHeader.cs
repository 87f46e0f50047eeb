/*
 * A segment whose whole output is one "-- Text --" line; it replaces the base element loop, so
 * elements added to it are not written.
 */
using SeltaVel.Ui.Tips;

namespace SeltaVel.Ui.Consoles.Segments
{
	/// <summary>
	/// A heading with a tip.
	/// </summary>
	public class ScreenSegmentHeader : ScreenSegmentAbstract
	{
		public ScreenSegmentHeader(ConsoleUiScreen ourScreen, string text, IToolTip tip) : base(ourScreen)
		{
			Text = text;
			Tip = tip;
		}

		public string Text { get; }

		public IToolTip Tip { get; }

		protected override void UiEntry(ScreenSegmentDisplayOptions options)
		{
			TextFrame.Current.Write("-- " + Text + " --");
		}
	}
}
