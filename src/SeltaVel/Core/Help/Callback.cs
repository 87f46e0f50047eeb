using System;

namespace SeltaVel.Core.Help
{
	/// <summary>
	/// A named event without an argument.
	/// </summary>
	public class Callback
	{
		private readonly string _name;
		private Action _event;

		public Callback(string name)
		{
			_name = name;
		}

		public void RegWithEvent(Action fn, bool once = true)
		{
			if (once) _event -= fn;
			_event += fn;
		}

		public void UnregWithEvent(Action fn)
		{
			_event -= fn;
		}

		public void CallMyEvent()
		{
			_event?.Invoke();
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
