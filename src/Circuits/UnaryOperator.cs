/*
 * Represents a one-input operator built from a method tagged with LocalOperatorScrapedAttribute.
 * The attribute's RightAssociative flag sets both ComesAfterOperand and CountsAsOperand: false
 * when right-associative, true otherwise. A protected constructor lets ObjectProperty reuse this
 * setup with its own TokenType.
 */
using System;
using System.Linq;
using System.Reflection;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
namespace SeltaVel.Common.Circuits
{
	public class UnaryOperator : MethodToken
	{
		public override bool ComesAfterOperand
		{
			get
			{
				return !base.RightAssociative;
			}
		}
		public override bool CountsAsOperand
		{
			get
			{
				return !base.RightAssociative;
			}
		}
		public UnaryOperator(object targetInstance, MethodInfo method) : this(targetInstance, method, method.GetCustomAttribute<LocalOperatorScrapedAttribute>(), TokenType.UnaryOperator)
		{
		}
		/// <summary>
		/// The attribute must be present, because its Name, Precedence and RightAssociative are
		/// read directly.
		/// </summary>
		protected UnaryOperator(object targetInstance, MethodInfo method, LocalOperatorScrapedAttribute attribute, TokenType tokenType) : base(targetInstance, method, attribute.Name, tokenType, attribute.Precedence, attribute.RightAssociative)
		{
		}
		/// <summary>
		/// Reads only argument type 0. The line shows the return type, the bold name, and then the
		/// argument type and input string in parentheses.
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
						"</color> <b>",
						this.Name,
						"</b>(<color=cyan>",
						Token.GetTypeString(argumentTypes[0]),
						"</color> <color=orange>",
						methodDescription.InputsAttribute.GetInputString(0),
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
