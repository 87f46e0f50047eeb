using System.Collections.Generic;

namespace SeltaVel.Core.Timing
{
	/// <summary>
	/// Adds up the time steps it is given and calls each function once for every Period that has
	/// passed.
	/// </summary>
	public class DelayedFunctionCaller<T>
	{
		private readonly List<DelayedFunction<T>> _functions = new List<DelayedFunction<T>>();

		public void Add(DelayedFunction<T> fn)
		{
			_functions.Add(fn);
		}

		public void Remove(DelayedFunction<T> fn)
		{
			_functions.Remove(fn);
		}

		public void CleanUp()
		{
			_functions.Clear();
		}

		/// <summary>
		/// Simulation time: the step of a fixed update.
		/// </summary>
		public void PassageOfTIme(T step)
		{
			PassageOfRealTime(step);
		}

		/// <summary>
		/// Player time: the step of a frame.
		/// </summary>
		public void PassageOfRealTime(T step)
		{
			float dt = step is ISectorTimeStep sector ? sector.DeltaTime : ((ITimeStep) step).DeltaTime;
			foreach (var fn in _functions.ToArray())
			{
				fn.TimeSinceLastCall += dt;
				while (fn.Period > 0 && fn.TimeSinceLastCall >= fn.Period - 1e-5f)
				{
					fn.TimeSinceLastCall -= fn.Period;
					fn.FunctionToCall(step);
				}
			}
		}
	}
}
