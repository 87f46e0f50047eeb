using System;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Ui.Consoles.Interpretters.Subjective.Buttons.Custom
{
	/// <summary>
	/// A button drawn as a delete icon; its text is "Delete".
	/// </summary>
	public class SubjectiveButtonSpecialDelete<T> : SubjectiveButton<T>
	{
		public SubjectiveButtonSpecialDelete(T focus, IVS<ITip, T> tip, IVS<string, T> description, Action<T> action, params string[] keys)
			: base(focus, M.m<T>("Delete"), tip, description, action, keys)
		{
		}
	}
}
