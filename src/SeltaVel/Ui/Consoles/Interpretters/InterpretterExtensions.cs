using System;
using SeltaVel.Ui.Consoles.Interpretters.Subjective;

namespace SeltaVel.Ui.Consoles.Interpretters
{
	public static class InterpretterExtensions
	{
		/// <summary>
		/// SetConditionalDisplayFunction with the focus type named, keeping the element's type.
		/// </summary>
		public static SubjectiveInterpretter<T> SetConditionalDisplayFunction<T>(this SubjectiveInterpretter<T> interpretter, Func<bool> fnDisplay)
		{
			interpretter.SetConditionalDisplayFunction(fnDisplay);
			return interpretter;
		}
	}
}
