using System;
using System.Collections.Generic;
using System.IO;

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// A PrototypeSystem holding a list of packages. Its bytes: its own Vars, then each package as
	/// its type id (GetIdOfSystem) and its bytes; loading rebuilds the packages through MakeSystem.
	/// </summary>
	public abstract class PackageManager<T> : PrototypeSystem where T : PrototypeSystem
	{
		public List<T> Packages { get; } = new List<T>();

		protected PackageManager(uint uniqueId) : base(uniqueId)
		{
		}

		public virtual TL NewPackage<TL>(TL system) where TL : T
		{
			Packages.Add(system);
			return system;
		}

		public virtual void RemovePackage(T system)
		{
			Packages.Remove(system);
		}

		protected abstract T MakeSystem(Guid id);

		protected abstract Guid GetIdOfSystem(T system);

		public override SuperSaverBytesWithId Save(SaveCriteria criteria)
		{
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			ProtoSync.WriteRecord(writer, UniqueId, base.Save(criteria).Bytes);
			writer.Write(Packages.Count);
			foreach (T package in Packages)
			{
				writer.Write(GetIdOfSystem(package).ToByteArray());
				ProtoSync.WriteRecord(writer, package.UniqueId, package.Save(criteria).Bytes);
			}
			writer.Flush();
			return new SuperSaverBytesWithId(UniqueId, stream.ToArray());
		}

		/// <summary>
		/// Replaces the packages with the saved ones. A type id that MakeSystem does not know
		/// (null) drops that package.
		/// </summary>
		public override bool Load(SuperSaverBytesWithId s, SaveCriteria criteria, Version version = null)
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(s.Bytes));
			base.Load(new SuperSaverBytesWithId(UniqueId, ProtoSync.ReadRecord(reader, out uint _)), criteria, version);
			Packages.Clear();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				Guid typeId = new Guid(reader.ReadBytes(16));
				byte[] data = ProtoSync.ReadRecord(reader, out uint id);
				T package = MakeSystem(typeId);
				if (package == null)
					continue;
				package.Load(new SuperSaverBytesWithId(id, data), criteria, version);
				Packages.Add(package);
			}
			return true;
		}
	}
}
