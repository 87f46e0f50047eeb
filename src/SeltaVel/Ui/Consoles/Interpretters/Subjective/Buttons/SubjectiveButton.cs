using System;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Ui.Consoles.Interpretters.Subjective.Buttons
{
	/// <summary>
	/// A button whose text is read from the focus; a click runs the action on the focus, a right
	/// click the right-click action if it has one.
	/// </summary>
	public class SubjectiveButton<T> : SubjectiveInterpretter<T>
	{
		private readonly IVS<string, T> _label;
		private readonly IVS<ITip, T> _tip;
		private readonly IVS<string, T> _description;
		private readonly Action<T> _action;
		private readonly string[] _keys;

		public SubjectiveButton(T focus, IVS<string, T> label, IVS<ITip, T> tip, IVS<string, T> description, Action<T> action, params string[] keys) : base(focus)
		{
			_label = label;
			_tip = tip;
			_description = description;
			_action = action;
			_keys = keys;
		}

		public IVS<UnityEngine.Color, T> TextColor { get; set; }

		public IVS<UnityEngine.Color, T> Color { get; set; }

		public Action<T> fnEffectRightClick { get; set; }

		public string ToolTipCode { get; set; }

		public static SubjectiveButton<T> Quick(T focus, string label, ITip tip, Action<T> action)
		{
			return new SubjectiveButton<T>(focus, M.m<T>(label), M.m<T>(tip), null, action);
		}

		public override void Write(TextFrame frame)
		{
			frame.Element(this, "button", _label.GetFromSubject(_focus));
		}

		public override bool Press(bool right)
		{
			Action<T> action = right ? fnEffectRightClick : _action;
			if (action == null)
				return false;
			action(_focus);
			return true;
		}
	}
}
