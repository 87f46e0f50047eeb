using SeltaVel.Core.Serialisation.Parameters.Prototypes;

namespace SeltaVel.Localisation.Widgets
{
	/// <summary>
	/// A saved Var shown as a slider, with a localisation key for its name and description. The
	/// last argument is taken for the callers' signature and not used.
	/// </summary>
	public class LocalSliderScrapedAttribute : SliderAttribute
	{
		public LocalSliderScrapedAttribute(uint id, string tagAndKey, string name, string description, float min, float max,
			float step, float unused = 0f)
			: base(id, new LocalString(tagAndKey, name).ToString(), new LocalString(tagAndKey + "_tip", description).ToString(),
				min, max, step)
		{
		}
	}
}
