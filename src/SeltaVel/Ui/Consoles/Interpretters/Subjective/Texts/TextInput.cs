/*
 * A settable text field about the focus. Each write numbers it in the frame as a "text" element. A
 * value set by that number goes through the filter, when one is given, and then to the setter
 * along with the focus.
 */
using System;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Ui.Consoles.Interpretters.Subjective.Texts
{
	/// <summary>
	/// A text field showing text read from the focus; typed text goes through the filter, if
	/// any, to the setter.
	/// </summary>
	public class TextInput<T> : SubjectiveInterpretter<T>
	{
		private readonly IVS<string, T> _text;
		private readonly IVS<string, T> _label;
		private readonly IVS<ITip, T> _tip;
		private readonly Action<T, string> _set;
		private readonly Func<T, string, string> _description;
		private readonly Func<string, string> _filter;
		private readonly Func<T, string, string> _fnCheck;

		public TextInput(T focus, IVS<string, T> text, IVS<string, T> label, IVS<ITip, T> tip, Action<T, string> set, Func<T, string, string> description = null, Func<string, string> filter = null, Func<T, string, string> fnCheck = null) : base(focus)
		{
			_text = text;
			_label = label;
			_tip = tip;
			_set = set;
			_description = description;
			_filter = filter;
			_fnCheck = fnCheck;
		}

		public bool UseTextArea { get; set; }

		public bool? WrapText { get; set; }

		public static TextInput<T> Quick(T focus, IVS<string, T> text, string label, ITip tip, Action<T, string> set)
		{
			return new TextInput<T>(focus, text, M.m<T>(label), M.m<T>(tip), set);
		}

		public override void Write(TextFrame frame)
		{
			// Example: the label "Name" and the text "Bob", written as the third element, give #3
			// [text] Name = "Bob"; quotes inside the text are not escaped.
			frame.Element(this, "text", _label.GetFromSubject(_focus), " = \"" + _text.GetFromSubject(_focus) + "\"");
		}

		public override bool Set(string value)
		{
			// A null filter passes the value through unchanged, and the method always reports
			// success.
			_set(_focus, _filter == null ? value : _filter(value));
			return true;
		}
	}
}
