using System.Collections.Concurrent;
using System.Linq;

namespace SeltaVel.Core.Collections
{
	/// <summary>
	/// A set that several threads may add to and take from.
	/// </summary>
	public class ConcurrentHashSet<T>
	{
		private readonly ConcurrentDictionary<T, byte> _items = new ConcurrentDictionary<T, byte>();

		public bool IsEmpty => _items.IsEmpty;

		public int Count => _items.Count;

		public bool Add(T item)
		{
			return _items.TryAdd(item, 0);
		}

		/// <summary>
		/// Takes out any one item; false when the set is empty.
		/// </summary>
		public bool TryPopSomething(out T item)
		{
			foreach (T key in _items.Keys.ToList())
			{
				if (_items.TryRemove(key, out _))
				{
					item = key;
					return true;
				}
			}
			item = default;
			return false;
		}
	}
}
