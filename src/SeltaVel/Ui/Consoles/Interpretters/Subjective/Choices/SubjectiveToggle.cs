/*
 * An on/off element bound to a focus. Write reads the label and the current state from the focus
 * and lists a "toggle" element ending in " = on" or " = off". A left click and a typed value both
 * pass their new state to the setter along with the focus. The getter is read on every call, so
 * the state shown always follows the focus.
 */
using System;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Ui.Consoles.Interpretters.Subjective.Choices
{
	/// <summary>
	/// An on/off switch whose state is read from the focus; a click hands the other state to the
	/// setter.
	/// </summary>
	public class SubjectiveToggle<T> : SubjectiveInterpretter<T>
	{
		private readonly IVS<string, T> _label;
		private readonly IVS<ITip, T> _tip;
		private readonly Action<T, bool> _set;
		private readonly Func<T, bool, string> _description;
		private readonly Func<T, bool> _get;
		private readonly string[] _keys;

		public SubjectiveToggle(T focus, IVS<string, T> label, IVS<ITip, T> tip, Action<T, bool> set, Func<T, bool, string> description, Func<T, bool> get, params string[] keys) : base(focus)
		{
			_label = label;
			_tip = tip;
			_set = set;
			_description = description;
			_get = get;
			_keys = keys;
		}

		/// <summary>
		/// Takes a getter object and uses its GetFromSubject as the state function.
		/// </summary>
		public SubjectiveToggle(T focus, IVS<string, T> label, IVS<ITip, T> tip, Action<T, bool> set, Func<T, bool, string> description, IVS<bool, T> get, params string[] keys)
			: this(focus, label, tip, set, description, get.GetFromSubject, keys)
		{
		}

		public static SubjectiveToggle<T> Quick(T focus, string label, ITip tip, Action<T, bool> set, Func<T, bool> get)
		{
			return new SubjectiveToggle<T>(focus, M.m<T>(label), M.m<T>(tip), set, null, get);
		}

		public override void Write(TextFrame frame)
		{
			frame.Element(this, "toggle", _label.GetFromSubject(_focus), _get(_focus) ? " = on" : " = off");
		}

		public override bool Press(bool right)
		{
			if (right)
				return false;
			// The new state is the negation of the one read now, so a click on an "off" toggle
			// sets it on.
			_set(_focus, !_get(_focus));
			return true;
		}

		/// <summary>
		/// Takes on/off (or true/false, 1/0); clicks only when the state differs.
		/// </summary>
		public override bool Set(string value)
		{
			bool on;
			// The text is trimmed and lower-cased first, so " ON " and "True" are accepted; any
			// other text returns false.
			switch (value.Trim().ToLowerInvariant())
			{
				case "on":
				case "true":
				case "1":
					on = true;
					break;
				case "off":
				case "false":
				case "0":
					on = false;
					break;
				default:
					return false;
			}
			// When the state already matches, the setter is not called, but Set still returns
			// true.
			if (_get(_focus) != on)
				_set(_focus, on);
			return true;
		}
	}
}
