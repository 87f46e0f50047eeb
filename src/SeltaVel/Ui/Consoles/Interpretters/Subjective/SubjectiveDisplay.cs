/*
 * A display-only element: each write reads the text from the focus afresh and adds it to the frame
 * as a plain, unnumbered line, so it cannot be pressed or set.
 */
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Tips;
using UnityEngine;

namespace SeltaVel.Ui.Consoles.Interpretters.Subjective
{
	/// <summary>
	/// A line of text read from the focus.
	/// </summary>
	public class SubjectiveDisplay<T> : SubjectiveInterpretter<T>
	{
		private readonly IVS<string, T> _text;
		private readonly IVS<ITip, T> _tip;

		public SubjectiveDisplay(T focus, IVS<string, T> text, IVS<ITip, T> tip) : base(focus)
		{
			_text = text;
			_tip = tip;
		}

		public TextAnchor Justify { get; set; } = TextAnchor.MiddleCenter;

		public static SubjectiveDisplay<T> Quick(T focus, IVS<string, T> text, string tip)
		{
			// Quick wraps the plain tip string in a ToolTip before handing it on.
			return new SubjectiveDisplay<T>(focus, text, M.m<T>(new ToolTip(tip)));
		}

		public override void Write(TextFrame frame)
		{
			frame.Write(_text.GetFromSubject(_focus));
		}
	}
}
