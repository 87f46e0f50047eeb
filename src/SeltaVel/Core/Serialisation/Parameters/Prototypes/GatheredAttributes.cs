using System.Collections.Generic;
using System.Reflection;
using SeltaVel.Core.Widgets;

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// The public properties of a type that carry a Variable attribute (or one derived from it),
	/// and those that carry SubPack.
	/// </summary>
	public class GatheredAttributes
	{
		public List<(PropertyInfo Property, VariableAttribute Attribute)> Attributes { get; } =
			new List<(PropertyInfo Property, VariableAttribute Attribute)>();

		public List<(PropertyInfo Property, SubPackAttribute Attribute)> SubPacks { get; } =
			new List<(PropertyInfo Property, SubPackAttribute Attribute)>();
	}
}
