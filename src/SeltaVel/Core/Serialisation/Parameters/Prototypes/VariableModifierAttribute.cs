using System;

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// Notes how a saved Var takes part in saving. Every attributed Var is saved whatever it says.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class VariableModifierAttribute : Attribute
	{
		public SaveModifier Saving { get; set; }

		public VariableModifierAttribute()
		{
		}

		public VariableModifierAttribute(SaveModifier saving)
		{
			Saving = saving;
		}
	}
}
