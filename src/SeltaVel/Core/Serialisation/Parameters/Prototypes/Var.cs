using System;
using System.Collections.Generic;

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// A saved value: holds it and its default, reports it through Us, and calls its change
	/// callbacks when a set changes it.
	/// </summary>
	public class Var<T> : ISavedVar
	{
		private T _us;
		private T _default;
		private Action<T, T, ChangeFunctionCallType> _changeAction;
		private bool _callEvenIfSame;

		public Var(T initial)
		{
			_us = initial;
			_default = initial;
		}

		/// <summary>
		/// A set that changes the value runs InherentChangeCallback, then the change action with
		/// (new, old).
		/// </summary>
		public virtual T Us
		{
			get { return _us; }
			set
			{
				T old = _us;
				_us = value;
				bool changed = !EqualityComparer<T>.Default.Equals(old, value);
				if (changed)
					InherentChangeCallback();
				if (changed || _callEvenIfSame)
					_changeAction?.Invoke(value, old, ChangeFunctionCallType.Changed);
			}
		}

		protected virtual void InherentChangeCallback()
		{
		}

		/// <summary>
		/// Replaces the change action. With callNow it runs at once with the current value as both
		/// new and old; with callEvenIfSame it also runs on sets that keep the value.
		/// </summary>
		public void SetChangeAction(Action<T, T, ChangeFunctionCallType> action, bool callNow = false, bool callEvenIfSame = false)
		{
			_changeAction = action;
			_callEvenIfSame = callEvenIfSame;
			if (callNow)
				action(_us, _us, ChangeFunctionCallType.Immediate);
		}

		/// <summary>
		/// A value still at the old default follows the new one; a value already changed is kept.
		/// </summary>
		public void AlterDefault(T newDefault)
		{
			bool atDefault = EqualityComparer<T>.Default.Equals(_us, _default);
			_default = newDefault;
			if (atDefault)
				Us = newDefault;
		}

		public override string ToString()
		{
			return _us?.ToString() ?? "";
		}

		public static implicit operator T(Var<T> v)
		{
			return v.Us;
		}

		byte[] ISavedVar.ToBytes()
		{
			return ValueBytes.Write(_us, typeof(T));
		}

		void ISavedVar.FromBytes(byte[] bytes)
		{
			Us = (T)ValueBytes.Read(bytes, typeof(T));
		}

		void ISavedVar.ResetToDefault()
		{
			Us = _default;
		}
	}
}
