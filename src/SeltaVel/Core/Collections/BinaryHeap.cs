/*
 * Keeps items in a list laid out as a binary tree, with the children of i at 2i+1 and 2i+2; Insert
 * sifts an item up and Pop sifts one down.
 */
using System;
using System.Collections.Generic;

namespace SeltaVel.Core.Collections
{
	/// <summary>
	/// A min-heap: the smallest item is on top.
	/// </summary>
	public class BinaryHeap<T> : IPriorityQueue<T> where T : IComparable<T>
	{
		private readonly List<T> _items = new List<T>();

		public void Insert(T item)
		{
			_items.Add(item);
			int i = _items.Count - 1;
			while (i > 0)
			{
				int parent = (i - 1) / 2;
				// Stops on ties, so inserting 5 then 3 swaps once to give [3,5], while a second 3
				// stays below the first.
				if (_items[parent].CompareTo(_items[i]) <= 0) break;
				(_items[parent], _items[i]) = (_items[i], _items[parent]);
				i = parent;
			}
		}

		public bool Peek(out T item)
		{
			item = _items.Count > 0 ? _items[0] : default;
			return _items.Count > 0;
		}

		public bool Pop(out T item)
		{
			if (!Peek(out item)) return false;
			// With one item, the root is overwritten by itself and removed, which leaves the heap
			// empty.
			int last = _items.Count - 1;
			_items[0] = _items[last];
			_items.RemoveAt(last);
			int i = 0;
			while (true)
			{
				int smallest = i;
				foreach (int child in new[] {2 * i + 1, 2 * i + 2})
					if (child < _items.Count && _items[child].CompareTo(_items[smallest]) < 0) smallest = child;
				if (smallest == i) return true;
				(_items[smallest], _items[i]) = (_items[i], _items[smallest]);
				i = smallest;
			}
		}

		public void Clear()
		{
			_items.Clear();
		}
	}
}
