using System;
using System.Collections.Generic;

namespace SeltaVel.Core.Widgets
{
	/// <summary>
	/// Holds any number of partners, each once; latching to null does nothing. The state changes
	/// before a callback runs.
	/// </summary>
	public class GenericLatchWithMany<T>
	{
		private readonly Action<T> _onLatch;
		private readonly Action<T> _onUnlatch;
		private readonly List<T> _them = new List<T>();

		public IEnumerable<T> Them => _them;

		public bool IsLatched => _them.Count > 0;

		public GenericLatchWithMany(Action<T> onLatch, Action<T> onUnlatch)
		{
			_onLatch = onLatch;
			_onUnlatch = onUnlatch;
		}

		public void LatchToThis(T them)
		{
			if (them == null || _them.Contains(them))
				return;
			_them.Add(them);
			_onLatch(them);
		}

		public void Unlatch(T them)
		{
			if (_them.Remove(them))
				_onUnlatch(them);
		}

		public void UnlatchAll()
		{
			foreach (T them in _them.ToArray())
				Unlatch(them);
		}
	}
}
