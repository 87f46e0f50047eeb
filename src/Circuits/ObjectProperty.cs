/*
 * Represents a token built from a method tagged with ObjectPropertyAttribute that reports both
 * ComesAfterOperand and CountsAsOperand as true. It reuses UnaryOperator's protected constructor
 * with TokenType.ObjectProperty, which keeps it out of Context's operator list.
 */
using System;
using System.Reflection;
namespace SeltaVel.Common.Circuits
{
	public class ObjectProperty : UnaryOperator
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
				return true;
			}
		}
		/// <summary>
		/// The ObjectPropertyAttribute is passed where the operator attribute is expected, so the
		/// name, precedence and associativity come from it.
		/// </summary>
		public ObjectProperty(object targetInstance, MethodInfo method) : base(targetInstance, method, method.GetCustomAttribute<ObjectPropertyAttribute>(), TokenType.ObjectProperty)
		{
		}
		/// <summary>
		/// Unlike the other tokens, the return type here comes from GetReturnType rather than
		/// GenericMethod.ReturnType. Only argument 0 is read, and the name follows the input.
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
						Token.GetTypeString(methodDescription.GetReturnType()),
						"</color> (<color=cyan>",
						Token.GetTypeString(argumentTypes[0]),
						"</color> <color=orange>",
						methodDescription.InputsAttribute.GetInputString(0),
						"</color>)<b>",
						this.Name,
						" </b>\n",
						methodDescription.DescriptionAttribute.Description
					});
				}
				result = descriptionLines;
			}
			return result;
		}
	}
}
