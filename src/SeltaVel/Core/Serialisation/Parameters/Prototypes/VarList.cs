using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// A saved list. Subclasses say how many entries there are and how many bytes each takes, and
	/// turn each entry into bytes and back.
	/// </summary>
	public abstract class VarList<T> : IEnumerable<T>, ISavedVar
	{
		public List<T> Us { get; } = new List<T>();

		public int Count => Us.Count;

		public T this[int index] => Us[index];

		public void Add(T item)
		{
			Us.Add(item);
		}

		public void Remove(T item)
		{
			Us.Remove(item);
		}

		public void Clear()
		{
			Us.Clear();
		}

		/// <summary>
		/// Where a change would be sent to the other players; this code has no network, so it does
		/// nothing.
		/// </summary>
		public void ManualFlushChanges()
		{
		}

		public abstract uint EntriesAndBytesPerEntry(out uint bytesPerEntry);

		public abstract void EntryToByte(uint index, ref byte[] bytes);

		public abstract void ByteToEntry(byte[] bytes);

		public virtual void AfterLoading()
		{
		}

		public IEnumerator<T> GetEnumerator()
		{
			return Us.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		byte[] ISavedVar.ToBytes()
		{
			uint count = EntriesAndBytesPerEntry(out uint bytesPerEntry);
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write(count);
			writer.Write(bytesPerEntry);
			for (uint i = 0; i < count; i++)
			{
				byte[] entry = new byte[bytesPerEntry];
				EntryToByte(i, ref entry);
				writer.Write(entry, 0, (int)bytesPerEntry);
			}
			writer.Flush();
			return stream.ToArray();
		}

		/// <summary>
		/// Loads into this list: the entries are cleared, rebuilt one by one, then AfterLoading runs.
		/// </summary>
		void ISavedVar.FromBytes(byte[] bytes)
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(bytes));
			uint count = reader.ReadUInt32();
			int bytesPerEntry = (int)reader.ReadUInt32();
			Us.Clear();
			for (uint i = 0; i < count; i++)
				ByteToEntry(reader.ReadBytes(bytesPerEntry));
			AfterLoading();
		}

		/// <summary>
		/// A list has no default; a reset leaves it as it is.
		/// </summary>
		void ISavedVar.ResetToDefault()
		{
		}
	}
}
