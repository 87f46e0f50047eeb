/*
 * Values for VariableModifierAttribute.Saving, which the saving code shown here never reads.
 */
namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	public enum SaveModifier
	{
		Include,
		SavingBreadBoardsMustMatch
	}
}
