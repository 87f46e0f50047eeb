/*
 * Lists the kinds of token in an expression, with separate first and second halves of the ternary
 * operator.
 */
namespace SeltaVel.Common.Circuits
{
	public enum TokenType
	{
		EndOfString,
		OpenParenthesis,
		CloseParenthesis,
		Comma,
		Property,
		Method,
		UnaryOperator,
		BinaryOperator,
		TernaryOperatorFirstHalf,
		TernaryOperatorSecondHalf,
		TernaryOperator,
		ObjectProperty
	}
}
