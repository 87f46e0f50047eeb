using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SeltaVel.Core.Widgets;

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// Finds the attributed properties of a type, and turns objects into bytes and back through
	/// them. An object's bytes: its Vars as (id, length, bytes) records, then its sub-packs the same
	/// way. A root's bytes: one record per PrototypeSystem property, keyed by its UniqueId.
	/// </summary>
	public static class ProtoSync
	{
		private static readonly ConcurrentDictionary<Type, GatheredAttributes> _gathered =
			new ConcurrentDictionary<Type, GatheredAttributes>();

		public static GatheredAttributes Gather(Type type)
		{
			return _gathered.GetOrAdd(type, t =>
			{
				GatheredAttributes set = new GatheredAttributes();
				foreach (PropertyInfo property in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				{
					VariableAttribute variable = property.GetCustomAttribute<VariableAttribute>(true);
					if (variable != null)
						set.Attributes.Add((property, variable));
					SubPackAttribute subPack = property.GetCustomAttribute<SubPackAttribute>(true);
					if (subPack != null)
						set.SubPacks.Add((property, subPack));
				}
				return set;
			});
		}

		internal static byte[] SaveObject(object obj)
		{
			GatheredAttributes set = Gather(obj.GetType());
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			List<(uint, ISavedVar)> vars = set.Attributes
				.Select(a => (a.Attribute.Id, a.Property.GetValue(obj) as ISavedVar))
				.Where(v => v.Item2 != null).ToList();
			writer.Write(vars.Count);
			foreach ((uint id, ISavedVar v) in vars)
				WriteRecord(writer, id, v.ToBytes());
			List<(uint, object)> packs = set.SubPacks
				.Select(p => (p.Attribute.Id, p.Property.GetValue(obj)))
				.Where(p => p.Item2 != null).ToList();
			writer.Write(packs.Count);
			foreach ((uint id, object pack) in packs)
				WriteRecord(writer, id, SaveObject(pack));
			writer.Flush();
			return stream.ToArray();
		}

		/// <summary>
		/// Records whose id the object no longer has are skipped.
		/// </summary>
		internal static void LoadObject(object obj, byte[] bytes)
		{
			GatheredAttributes set = Gather(obj.GetType());
			BinaryReader reader = new BinaryReader(new MemoryStream(bytes));
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				byte[] data = ReadRecord(reader, out uint id);
				PropertyInfo property = set.Attributes.FirstOrDefault(a => a.Attribute.Id == id).Property;
				(property?.GetValue(obj) as ISavedVar)?.FromBytes(data);
			}
			count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				byte[] data = ReadRecord(reader, out uint id);
				object pack = set.SubPacks.FirstOrDefault(p => p.Attribute.Id == id).Property?.GetValue(obj);
				if (pack != null)
					LoadObject(pack, data);
			}
		}

		internal static byte[] SaveRoot(object root)
		{
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			List<PrototypeSystem> systems = SystemsOf(root);
			writer.Write(systems.Count);
			foreach (PrototypeSystem system in systems)
				WriteRecord(writer, system.UniqueId, system.Save(SaveCriteria.Everything).Bytes);
			writer.Flush();
			return stream.ToArray();
		}

		/// <summary>
		/// Each system takes the first unused record with its UniqueId, so systems sharing an id
		/// are matched in order.
		/// </summary>
		internal static void LoadRoot(object root, byte[] bytes, Version version)
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(bytes));
			int count = reader.ReadInt32();
			List<(uint Id, byte[] Data)> records = new List<(uint Id, byte[] Data)>();
			for (int i = 0; i < count; i++)
			{
				byte[] data = ReadRecord(reader, out uint id);
				records.Add((id, data));
			}
			foreach (PrototypeSystem system in SystemsOf(root))
			{
				int index = records.FindIndex(r => r.Id == system.UniqueId);
				if (index < 0)
					continue;
				system.Load(new SuperSaverBytesWithId(system.UniqueId, records[index].Data), SaveCriteria.Everything, version);
				records.RemoveAt(index);
			}
		}

		/// <summary>
		/// The values of the root's public properties typed as a PrototypeSystem, in declaration
		/// order.
		/// </summary>
		internal static List<PrototypeSystem> SystemsOf(object root)
		{
			return root.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && typeof(PrototypeSystem).IsAssignableFrom(p.PropertyType))
				.Select(p => (PrototypeSystem)p.GetValue(root))
				.Where(s => s != null).ToList();
		}

		internal static void WriteRecord(BinaryWriter writer, uint id, byte[] data)
		{
			writer.Write(id);
			writer.Write(data.Length);
			writer.Write(data);
		}

		internal static byte[] ReadRecord(BinaryReader reader, out uint id)
		{
			id = reader.ReadUInt32();
			return reader.ReadBytes(reader.ReadInt32());
		}
	}
}
