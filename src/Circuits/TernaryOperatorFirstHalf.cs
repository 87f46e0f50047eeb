/*
 * Represents the first symbol of a ternary operator. It carries the operator's precedence and
 * associativity, reports ComesAfterOperand true, and links back to the TernaryOperator that holds
 * the overloads.
 */
namespace SeltaVel.Common.Circuits
{
	public class TernaryOperatorFirstHalf : PrecedenceToken
	{
		public override bool ComesAfterOperand
		{
			get
			{
				return true;
			}
		}
		public override bool CountsAsOperand
		{
			get
			{
				return false;
			}
		}
		public TernaryOperator TernaryOperator { get; private set; }
		public TernaryOperatorFirstHalf(string name, TernaryOperator ternaryOperator, OperatorPrecedence precedence, bool rightAssociative) : base(name, TokenType.TernaryOperatorFirstHalf, precedence, rightAssociative)
		{
			this.TernaryOperator = ternaryOperator;
		}
	}
}
