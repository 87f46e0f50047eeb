using System;

namespace SeltaVel.Ui.Consoles.Getters
{
	/// <summary>
	/// A getter that ignores the subject and asks a function for the value each time.
	/// </summary>
	public class VSA<TValue, TFocus> : IVS<TValue, TFocus>
	{
		private readonly Func<TValue> _fn;

		public VSA(Func<TValue> fn)
		{
			_fn = fn;
		}

		public TValue GetFromSubject(TFocus subject) => _fn();
	}
}
