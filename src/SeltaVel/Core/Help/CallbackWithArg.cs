using System;

namespace SeltaVel.Core.Help
{
	/// <summary>
	/// A named event with one argument.
	/// </summary>
	public class CallbackWithArg<T>
	{
		private readonly string _name;
		private Action<T> _event;

		public CallbackWithArg(string name)
		{
			_name = name;
		}

		public void RegWithEvent(Action<T> fn, bool once = true)
		{
			if (once) _event -= fn;
			_event += fn;
		}

		public void UnregWithEvent(Action<T> fn)
		{
			_event -= fn;
		}

		public void CallMyEvent(T arg)
		{
			_event?.Invoke(arg);
		}

		/// <summary>
		/// Drops every listener and adds their number to count.
		/// </summary>
		public void ClearInvocations(ref int count)
		{
			count += _event?.GetInvocationList().Length ?? 0;
			_event = null;
		}

		public override string ToString()
		{
			return _name;
		}
	}
}
