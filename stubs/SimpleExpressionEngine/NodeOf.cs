// Replaces the outside expression library: a node that evaluates by the function the parser gave it.
using System;

namespace SimpleExpressionEngine
{
	internal class NodeOf : Node
	{
		private readonly Func<IContext, double> _eval;

		public NodeOf(Func<IContext, double> eval)
		{
			_eval = eval;
		}

		public override double Eval(IContext ctx) => _eval(ctx);
	}
}
