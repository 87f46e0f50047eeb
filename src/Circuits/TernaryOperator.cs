/*
 * Represents a three-input operator written as two symbols among its operands. The token itself
 * holds the overloads and is named after the C# method. FirstHalf carries the attribute's first
 * name, precedence and associativity plus a link back here, and SecondHalf carries the second name
 * and a link to FirstHalf. Context stores only the halves, so the operator is reached from either
 * half through these links.
 */
using System;
using System.Linq;
using System.Reflection;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
namespace SeltaVel.Common.Circuits
{
	public class TernaryOperator : MethodToken
	{
		public TernaryOperatorFirstHalf FirstHalf { get; private set; }
		public TernaryOperatorSecondHalf SecondHalf { get; private set; }
		public TernaryOperator(object targetInstance, MethodInfo method) : this(targetInstance, method, method.GetCustomAttribute<LocalOperatorScrapedAttribute>())
		{
		}
		/// <summary>
		/// Passing null as the name makes the base fall back to method.Name. The halves are built
		/// after the base constructor so that they can refer to this token.
		/// </summary>
		private TernaryOperator(object targetInstance, MethodInfo method, LocalOperatorScrapedAttribute attribute) : base(targetInstance, method, null, TokenType.TernaryOperator, attribute.Precedence, attribute.RightAssociative)
		{
			this.FirstHalf = new TernaryOperatorFirstHalf(attribute.Name, this, attribute.Precedence, attribute.RightAssociative);
			this.SecondHalf = new TernaryOperatorSecondHalf(attribute.NameSecondHalf, this.FirstHalf);
		}
		/// <summary>
		/// Reads argument types 0 to 2. The first symbol goes between the first two inputs, and the
		/// second symbol goes before the third.
		/// </summary>
		public override string[] GetDescriptionString()
		{
			string[] result;
			if (this._excludeFromDocumentation)
			{
				result = new string[0];
			}
			else
			{
				string[] descriptionLines = new string[this.Methods.Count];
				for (int i = 0; i < this.Methods.Count; i++)
				{
					MethodDescription methodDescription = this.Methods[i];
					Type[] argumentTypes = methodDescription.ArgumentTypes;
					descriptionLines[i] = string.Concat(new string[]
					{
						"<color=lime>",
						Token.GetTypeString(methodDescription.GenericMethod.ReturnType),
						"</color> (<color=cyan>",
						Token.GetTypeString(argumentTypes[0]),
						"</color> <color=orange>",
						methodDescription.InputsAttribute.GetInputString(0),
						"</color>) <b> ",
						this.FirstHalf.Name,
						" </b> (<color=cyan>",
						Token.GetTypeString(argumentTypes[1]),
						"</color> <color=orange>",
						methodDescription.InputsAttribute.GetInputString(1),
						"</color>) <b> ",
						this.SecondHalf.Name,
						" </b> (<color=cyan>",
						Token.GetTypeString(argumentTypes[2]),
						"</color> <color=orange>",
						methodDescription.InputsAttribute.GetInputString(2),
						"</color>)\n",
						methodDescription.DescriptionAttribute.Description
					});
				}
				result = descriptionLines;
			}
			return result;
		}
	}
}
