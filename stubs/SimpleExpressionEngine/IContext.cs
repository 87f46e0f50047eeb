// Replaces the outside expression library: what an expression reads its names and calls through.
using System.Collections.Generic;

namespace SimpleExpressionEngine
{
	public interface IContext
	{
		double ResolveVariable(string name);

		double CallFunction(string name, double[] arguments);

		/// <summary>
		/// Each function's name with the number of arguments it takes.
		/// </summary>
		Dictionary<string, int> GetAvailableMethods();

		List<string> GetAvailableProperties();
	}
}
