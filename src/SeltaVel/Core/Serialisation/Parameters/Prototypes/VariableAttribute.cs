using System;

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// Marks a Var property to be saved, copied and reset; the id keys it in the saved bytes and
	/// must be unique within the class and its bases.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class VariableAttribute : Attribute
	{
		public uint Id { get; }

		public string Name { get; }

		public string Description { get; }

		public VariableAttribute(uint id, string name, string description = "")
		{
			Id = id;
			Name = name;
			Description = description;
		}
	}
}
