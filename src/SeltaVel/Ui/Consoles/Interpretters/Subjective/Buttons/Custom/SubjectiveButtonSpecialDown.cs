using System;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Ui.Consoles.Interpretters.Subjective.Buttons.Custom
{
	/// <summary>
	/// A button drawn as a down arrow; its text is "Down".
	/// </summary>
	public class SubjectiveButtonSpecialDown<T> : SubjectiveButton<T>
	{
		public SubjectiveButtonSpecialDown(T focus, IVS<ITip, T> tip, IVS<string, T> description, Action<T> action, params string[] keys)
			: base(focus, M.m<T>("Down"), tip, description, action, keys)
		{
		}
	}
}
