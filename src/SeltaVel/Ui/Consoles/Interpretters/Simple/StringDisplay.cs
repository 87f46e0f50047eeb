/*
 * A plain text line: Write gets the text from its getter and writes it as an ordinary frame line,
 * not as an element, so it takes no click or typed value.
 */
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Ui.Consoles.Interpretters.Simple
{
	/// <summary>
	/// A line of text.
	/// </summary>
	public class StringDisplay : Interpretter
	{
		private readonly IVS<string, object> _text;
		private readonly IVS<ITip, object> _tip;

		public StringDisplay(IVS<string, object> text, IVS<ITip, object> tip)
		{
			_text = text;
			_tip = tip;
		}

		public static StringDisplay Quick(string text, string tip = null)
		{
			// The tip is wrapped in a ToolTip getter only when one is given; otherwise it is null.
			return new StringDisplay(M.m(text), tip == null ? null : M.m(new ToolTip(tip)));
		}

		public override void Write(TextFrame frame)
		{
			// The getter is called with a null subject, which a constant getter ignores.
			frame.Write(_text.GetFromSubject(null));
		}
	}
}
