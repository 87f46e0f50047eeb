using System;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Tips;
using UnityEngine;

namespace SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers
{
	/// <summary>
	/// A slider over a range, its value read from the focus; a typed value is clamped to the
	/// range and handed to the setter.
	/// </summary>
	public class SubjectiveFloatClampedWithBar<T> : SubjectiveInterpretter<T>
	{
		public IVS<float, T> _min;
		public IVS<float, T> _max;
		protected readonly IVS<float, T> _value;
		protected readonly IVS<float, T> _step;
		protected readonly IVS<string, T> _label;
		protected readonly Action<T, float> _set;
		protected readonly Func<T, float, string> _description;
		protected readonly IVS<ITip, T> _tip;
		protected readonly string[] _keys;

		public SubjectiveFloatClampedWithBar(IVS<float, T> min, IVS<float, T> max, IVS<float, T> value, IVS<float, T> step, T focus, IVS<string, T> label, Action<T, float> set, Func<T, float, string> description, IVS<ITip, T> tip, params string[] keys) : base(focus)
		{
			_min = min;
			_max = max;
			_value = value;
			_step = step;
			_label = label;
			_set = set;
			_description = description;
			_tip = tip;
			_keys = keys;
		}

		/// <summary>
		/// Added to the element's key, so equal sliders on one screen stay apart.
		/// </summary>
		public string ExtraUniqueness { get; set; }

		public override string[] Keys => _keys;

		/// <summary>
		/// The label is a format: {0} is replaced by the value.
		/// </summary>
		public static SubjectiveFloatClampedWithBar<T> Quick(T focus, float min, float max, float step, IVS<float, T> value, string label, Action<T, float> set, ITip tip)
		{
			return new SubjectiveFloatClampedWithBar<T>(M.m<T>(min), M.m<T>(max), value, M.m<T>(step), focus, Label(value, label), set, null, M.m<T>(tip));
		}

		protected static IVS<string, T> Label(IVS<float, T> value, string format) => M.m<T>(I => string.Format(format, TextFrame.Number(value.GetFromSubject(I))));

		public override void Write(TextFrame frame)
		{
			frame.Element(this, "slider", _label.GetFromSubject(_focus), " = " + TextFrame.Number(_value.GetFromSubject(_focus)) + " (" + TextFrame.Number(_min.GetFromSubject(_focus)) + " .. " + TextFrame.Number(_max.GetFromSubject(_focus)) + ")");
		}

		public override bool Set(string value)
		{
			if (!TextFrame.TryNumber(value, out float f))
				return false;
			_set(_focus, Mathf.Clamp(f, _min.GetFromSubject(_focus), _max.GetFromSubject(_focus)));
			return true;
		}
	}
}
