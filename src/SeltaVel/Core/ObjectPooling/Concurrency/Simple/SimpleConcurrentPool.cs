using System;

namespace SeltaVel.Core.ObjectPooling.Concurrency.Simple
{
	/// <summary>
	/// A pool of up to capacity objects made by its factory, safe to use from several threads.
	/// </summary>
	public class SimpleConcurrentPool<T> : IDisposable where T : Recyclable
	{
		private readonly int _capacity;

		private Func<T> _factory;

		public SimpleConcurrentPool(int capacity, Func<T> factory)
		{
			_capacity = capacity;
			_factory = factory;
		}

		/// <summary>
		/// A disposed pool makes no more objects.
		/// </summary>
		public void Dispose()
		{
			_factory = null;
		}
	}
}
