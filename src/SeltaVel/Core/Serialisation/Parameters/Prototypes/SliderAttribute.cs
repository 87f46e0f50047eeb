namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// A saved Var shown as a slider from Min to Max in steps of Step.
	/// </summary>
	public class SliderAttribute : VariableAttribute
	{
		public float Min { get; }

		public float Max { get; }

		public float Step { get; }

		public SliderAttribute(uint id, string name, string description, float min, float max, float step)
			: base(id, name, description)
		{
			Min = min;
			Max = max;
			Step = step;
		}
	}
}
