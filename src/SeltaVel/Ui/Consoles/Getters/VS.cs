using System;

namespace SeltaVel.Ui.Consoles.Getters
{
	/// <summary>
	/// A getter that reads its value from the subject through a function.
	/// </summary>
	public class VS<TValue, TFocus> : IVS<TValue, TFocus>
	{
		private readonly Func<TFocus, TValue> _fn;

		public VS(Func<TFocus, TValue> fn)
		{
			_fn = fn;
		}

		public TValue GetFromSubject(TFocus subject) => _fn(subject);
	}
}
