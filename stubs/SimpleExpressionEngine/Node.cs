// Replaces the outside expression library: a parsed expression, evaluated as often as asked.
namespace SimpleExpressionEngine
{
	public abstract class Node
	{
		public abstract double Eval(IContext ctx);
	}
}
