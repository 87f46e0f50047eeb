using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// Byte IO for sets of modules. Each module is written as its id, then the bytes of its
	/// PrototypeSystem properties; SaveBuffer holds what was written (one buffer per thread).
	/// </summary>
	public static class Help
	{
		[ThreadStatic]
		private static byte[] _saveBuffer;

		/// <summary>
		/// Bytes 0 to the cursor hold everything written so far.
		/// </summary>
		public static byte[] SaveBuffer => _saveBuffer ?? Array.Empty<byte>();

		/// <summary>
		/// Writes the items into SaveBuffer at the cursor and moves the cursor past them. The
		/// buffer is cut to end there.
		/// </summary>
		public static void SaveAllToString<T>(ref uint cursor, IEnumerable<T> items, Func<T, ulong> fnId)
		{
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			List<T> list = items.ToList();
			writer.Write(list.Count);
			foreach (T item in list)
			{
				writer.Write(fnId(item));
				byte[] data = ProtoSync.SaveRoot(item);
				writer.Write(data.Length);
				writer.Write(data);
			}
			writer.Flush();
			byte[] written = stream.ToArray();
			byte[] buffer = new byte[cursor + written.Length];
			Array.Copy(SaveBuffer, buffer, Math.Min(SaveBuffer.Length, (int)cursor));
			Array.Copy(written, 0, buffer, cursor, written.Length);
			_saveBuffer = buffer;
			cursor += (uint)written.Length;
		}

		/// <summary>
		/// Reads what SaveAllToString wrote, giving each module the bytes saved under its id.
		/// Ids with no module are skipped.
		/// </summary>
		public static void LoadAllFromBytes<T>(this IEnumerable<T> items, Func<T, ulong> fnId, byte[] data, Version version)
		{
			List<T> list = items.ToList();
			BinaryReader reader = new BinaryReader(new MemoryStream(data));
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				ulong id = reader.ReadUInt64();
				byte[] bytes = reader.ReadBytes(reader.ReadInt32());
				foreach (T item in list.Where(t => fnId(t) == id))
					ProtoSync.LoadRoot(item, bytes, version);
			}
		}

		/// <summary>
		/// The syncer takes no calls here, so registering only numbers the object's packages:
		/// the counter moves on by one for each.
		/// </summary>
		public static void RegisterAllWithAChangeSync(this object obj, IAutoSyncProto syncer, ulong setId, ref uint index)
		{
			index += (uint)ProtoSync.SystemsOf(obj).Count;
		}
	}
}
