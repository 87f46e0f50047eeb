using System.Collections.Generic;
using SeltaVel.Core.Id;
using SeltaVel.Modding.Types;

namespace SeltaVel.Modding
{
	/// <summary>
	/// The materials of the configuration; each has a runtime id, its place in the list.
	/// </summary>
	public class Materials
	{
		private readonly List<MaterialDefinition> _materials = new List<MaterialDefinition>();

		public int ComponentCount => _materials.Count;

		/// <summary>
		/// Adds a material as the configuration is loaded, giving it the next runtime id.
		/// </summary>
		public void Add(MaterialDefinition material)
		{
			material.ComponentId.RuntimeId = _materials.Count;
			_materials.Add(material);
		}

		public MaterialDefinition FindUsingTheRuntimeId(int runtimeId)
		{
			return _materials[runtimeId];
		}

		public MaterialDefinition Find(ReferenceToComponentId reference, out bool found)
		{
			MaterialDefinition material = _materials.Find(t => t.ComponentId.Guid == reference.Reference);
			found = material != null;
			return material;
		}
	}
}
