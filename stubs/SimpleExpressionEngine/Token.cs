// Replaces the outside expression library: the kinds of token a formula holds.
namespace SimpleExpressionEngine
{
	public enum Token
	{
		EOF,
		Number,
		Identifier,
		Symbol,
	}
}
