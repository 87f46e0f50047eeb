/*
 * Represents a two-input operator built from a method tagged with LocalOperatorScrapedAttribute,
 * and takes its symbol, precedence and associativity from that attribute. ComesAfterOperand is
 * true and CountsAsOperand is false, and every registered overload becomes one rich-text help
 * line.
 */
using System;
using System.Reflection;
namespace SeltaVel.Common.Circuits
{
	public class BinaryOperator : MethodToken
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
		/// <summary>
		/// The attribute is read here and passed on so that its Name, Precedence and
		/// RightAssociative can feed the base constructor. The method must carry it, because its
		/// members are read with no null check.
		/// </summary>
		public BinaryOperator(object targetInstance, MethodInfo method) : this(targetInstance, method, method.GetCustomAttribute<LocalOperatorScrapedAttribute>())
		{
		}
		private BinaryOperator(object targetInstance, MethodInfo method, LocalOperatorScrapedAttribute attribute) : base(targetInstance, method, attribute.Name, TokenType.BinaryOperator, attribute.Precedence, attribute.RightAssociative)
		{
		}
		/// <summary>
		/// Each overload must have at least two argument types, since indices 0 and 1 are read. For
		/// example, an overload taking two floats on a token named + gives a line whose argument
		/// part starts (&lt;color=cyan&gt;number&lt;/color&gt;, with the symbol shown in bold
		/// between the two inputs.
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
						this.Name,
						" </b> (<color=cyan>",
						Token.GetTypeString(argumentTypes[1]),
						"</color> <color=orange>",
						methodDescription.InputsAttribute.GetInputString(1),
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
