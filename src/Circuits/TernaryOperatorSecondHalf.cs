/*
 * Represents the second symbol of a ternary operator as a plain token without precedence. Its only
 * link is to the first half, which leads on to the operator.
 */
namespace SeltaVel.Common.Circuits
{
	public class TernaryOperatorSecondHalf : Token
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
		public TernaryOperatorFirstHalf FirstHalf { get; private set; }
		public TernaryOperatorSecondHalf(string name, TernaryOperatorFirstHalf firstHalf) : base(name, TokenType.TernaryOperatorSecondHalf)
		{
			this.FirstHalf = firstHalf;
		}
	}
}
