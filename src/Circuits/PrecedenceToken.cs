/*
 * Adds a precedence level and a right-associativity flag to a token. Both are fixed at
 * construction, because their setters are protected.
 */
namespace SeltaVel.Common.Circuits
{
	public class PrecedenceToken : Token
	{
		public OperatorPrecedence Precedence { get; protected set; }
		public bool RightAssociative { get; protected set; }
		public PrecedenceToken(string name, TokenType type, OperatorPrecedence precedence, bool rightAssociative) : base(name, type)
		{
			this.Precedence = precedence;
			this.RightAssociative = rightAssociative;
		}
	}
}
