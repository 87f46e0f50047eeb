using System.Collections.Generic;

namespace SeltaVel.Core.Collections.Arrays
{
	/// <summary>
	/// Two-dimensional storage that keeps only the cells written, so any coordinates may be used.
	/// </summary>
	public class TwoDDictionaryTwoD<T> : IStorageTwoD<T>
	{
		private readonly Dictionary<(int, int), T> _cells = new Dictionary<(int, int), T>();

		public T Read(int x, int y)
		{
			return _cells.TryGetValue((x, y), out T value) ? value : default;
		}

		public void Write(int x, int y, T value)
		{
			_cells[(x, y)] = value;
		}

		public void RemoveAt(int x, int y)
		{
			_cells.Remove((x, y));
		}

		public void Clear()
		{
			_cells.Clear();
		}
	}
}
