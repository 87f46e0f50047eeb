using System;
using System.Collections.Concurrent;

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// A clipboard with one slot per type T, holding an object's attributed Vars and sub-packs.
	/// A null object is ignored.
	/// </summary>
	public static class CopyPaster
	{
		private static readonly ConcurrentDictionary<Type, byte[]> _clipboard = new ConcurrentDictionary<Type, byte[]>();

		public static void Copy<T>(T obj)
		{
			if (obj != null)
				_clipboard[typeof(T)] = ProtoSync.SaveObject(obj);
		}

		public static void Paste<T>(T obj)
		{
			if (ReadyToPaste(obj))
				ProtoSync.LoadObject(obj, _clipboard[typeof(T)]);
		}

		public static bool ReadyToPaste<T>(T obj)
		{
			return obj != null && _clipboard.ContainsKey(typeof(T));
		}
	}
}
