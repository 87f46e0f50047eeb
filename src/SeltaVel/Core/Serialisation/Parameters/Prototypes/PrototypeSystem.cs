using System;

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// A set of attributed Vars, known by its UniqueId, that can be saved, loaded and reset.
	/// </summary>
	public class PrototypeSystem
	{
		public uint UniqueId { get; }

		public PrototypeSystem(uint uniqueId)
		{
			UniqueId = uniqueId;
		}

		/// <summary>
		/// Sets every attributed Var back to its default (VarLists are left as they are); sub-packs
		/// are not touched.
		/// </summary>
		public virtual void ResetToDefault()
		{
			foreach ((System.Reflection.PropertyInfo property, VariableAttribute _) in ProtoSync.Gather(GetType()).Attributes)
				(property.GetValue(this) as ISavedVar)?.ResetToDefault();
		}

		/// <summary>
		/// Nothing is registered anywhere, so there is nothing to let go of.
		/// </summary>
		public void CleanUp()
		{
		}

		public virtual SuperSaverBytesWithId Save(SaveCriteria criteria)
		{
			return new SuperSaverBytesWithId(UniqueId, ProtoSync.SaveObject(this));
		}

		public virtual bool Load(SuperSaverBytesWithId s, SaveCriteria criteria, Version version = null)
		{
			ProtoSync.LoadObject(this, s.Bytes);
			return true;
		}
	}
}
