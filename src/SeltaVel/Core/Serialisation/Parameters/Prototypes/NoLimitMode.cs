/*
 * Choices taken by the clamped Var constructors, which ignore the value.
 */
namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	public enum NoLimitMode
	{
		None,
		Clamps
	}
}
