using System;

namespace SeltaVel.Core.Widgets
{
	/// <summary>
	/// Marks a property whose object is saved, copied and loaded with its owner, by its own
	/// attributed Vars; the id keys it among the owner's sub-packs.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class SubPackAttribute : Attribute
	{
		public uint Id { get; }

		public SubPackAttribute(uint id)
		{
			Id = id;
		}
	}
}
