using System;

namespace SeltaVel.Core.Widgets
{
	/// <summary>
	/// Holds at most one partner. The state is set before a callback runs, so two latches that
	/// latch each other back stop at once.
	/// </summary>
	public class GenericLatch<T> where T : class
	{
		private readonly Action<T> _onLatch;
		private readonly Action<T> _onUnlatch;

		public T Them { get; private set; }

		public bool IsLatched => Them != null;

		public GenericLatch(Action<T> onLatch, Action<T> onUnlatch)
		{
			_onLatch = onLatch;
			_onUnlatch = onUnlatch;
		}

		/// <summary>
		/// Nothing happens if already latched to it; a different partner is unlatched first.
		/// </summary>
		public void LatchToThis(T them)
		{
			if (Them == them)
				return;
			Unlatch();
			Them = them;
			_onLatch(them);
		}

		public void Unlatch()
		{
			T old = Them;
			if (old == null)
				return;
			Them = null;
			_onUnlatch(old);
		}

		/// <summary>
		/// Unlatches only if latched to that partner.
		/// </summary>
		public void Unlatch(T them)
		{
			if (Them == them)
				Unlatch();
		}
	}
}
