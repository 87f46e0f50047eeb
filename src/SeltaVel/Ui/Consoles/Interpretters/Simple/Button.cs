/*
 * A fixed-text button: Write lists it as a "button" element with its text, and a left click runs
 * the action.
 */
using System;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Ui.Consoles.Interpretters.Simple
{
	/// <summary>
	/// A button with fixed text that runs an action when clicked.
	/// </summary>
	public class Button : Interpretter
	{
		private readonly string _text;
		private readonly IToolTip _tip;
		private readonly Action _action;

		public Button(string text, IToolTip tip, Action action)
		{
			_text = text;
			_tip = tip;
			_action = action;
		}

		public static Button Quick(string text, IToolTip tip, Action action) => new Button(text, tip, action);

		public override void Write(TextFrame frame)
		{
			frame.Element(this, "button", _text);
		}

		public override bool Press(bool right)
		{
			// A right click is refused: Press returns false and the action is not run.
			if (right)
				return false;
			_action();
			return true;
		}
	}
}
