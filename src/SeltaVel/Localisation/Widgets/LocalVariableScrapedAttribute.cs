using SeltaVel.Core.Serialisation.Parameters.Prototypes;

namespace SeltaVel.Localisation.Widgets
{
	/// <summary>
	/// A saved Var with a localisation key for its name and description.
	/// </summary>
	public class LocalVariableScrapedAttribute : VariableAttribute
	{
		public LocalVariableScrapedAttribute(uint id, string tagAndKey, string name, string description)
			: base(id, new LocalString(tagAndKey, name).ToString(), new LocalString(tagAndKey + "_tip", description).ToString())
		{
		}
	}
}
