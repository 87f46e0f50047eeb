using System.Collections.Concurrent;
using System.Collections.Generic;

namespace SeltaVel.Core.Help
{
	public static class Lists
	{
		/// <summary>
		/// Empties the list and returns null, for `list = list.DestroyList();`.
		/// </summary>
		public static List<T> DestroyList<T>(this List<T> list)
		{
			list.Clear();
			return null;
		}

		/// <summary>
		/// Empties the bag and returns null, for `bag = bag.DestroyConcurrentBag();`.
		/// </summary>
		public static ConcurrentBag<T> DestroyConcurrentBag<T>(this ConcurrentBag<T> bag)
		{
			bag.Clear();
			return null;
		}
	}
}
