using System;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers
{
	/// <summary>
	/// A slider whose bar is drawn from a middle value outward.
	/// </summary>
	public class SubjectiveFloatClampedWithBarFromMiddle<T> : SubjectiveFloatClampedWithBar<T>
	{
		private readonly IVS<float, T> _middle;

		public SubjectiveFloatClampedWithBarFromMiddle(IVS<float, T> min, IVS<float, T> max, IVS<float, T> value, IVS<float, T> step, IVS<float, T> middle, T focus, IVS<string, T> label, Action<T, float> set, Func<T, float, string> description, IVS<ITip, T> tip, params string[] keys)
			: base(min, max, value, step, focus, label, set, description, tip, keys)
		{
			_middle = middle;
		}

		/// <summary>
		/// The label is a format: {0} is replaced by the value.
		/// </summary>
		public static SubjectiveFloatClampedWithBarFromMiddle<T> Quick(T focus, float min, float max, float step, float middle, IVS<float, T> value, string label, Action<T, float> set, ITip tip)
		{
			return new SubjectiveFloatClampedWithBarFromMiddle<T>(M.m<T>(min), M.m<T>(max), value, M.m<T>(step), M.m<T>(middle), focus, Label(value, label), set, null, M.m<T>(tip));
		}
	}
}
