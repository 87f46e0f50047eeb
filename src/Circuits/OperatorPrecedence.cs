/*
 * Orders operator precedence levels from Method = 0, each later member taking the next integer.
 */
namespace SeltaVel.Common.Circuits
{
	public enum OperatorPrecedence
	{
		Method = 0,
		ObjectProperty,
		ExponentialAndUnary,
		MultiplyDivideRemainder,
		AdditionSubtraction,
		SmallerGreater,
		EqualUnequal,
		And,
		Or,
		TernaryConditional
	}
}
