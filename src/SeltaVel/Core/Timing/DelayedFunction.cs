using System;

namespace SeltaVel.Core.Timing
{
	/// <summary>
	/// A function called once every Period seconds by a DelayedFunctionCaller.
	/// </summary>
	public class DelayedFunction<T>
	{
		public Action<T> FunctionToCall;

		public float Period;

		public float TimeSinceLastCall;
	}
}
