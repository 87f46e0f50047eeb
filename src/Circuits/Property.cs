/*
 * Represents a named value token, built from a property getter or a method, that reports
 * CountsAsOperand true and ComesAfterOperand false. Every constructor ends in the four-argument
 * one, which fixes TokenType.Property and function precedence. If the description attribute is
 * missing, it is filled from LocalPropertyScrapedAttribute on the method.
 */
using System.Reflection;
namespace SeltaVel.Common.Circuits
{
	public class Property : MethodToken
	{
		public override bool ComesAfterOperand
		{
			get
			{
				return false;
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
		/// Uses the property's getter, but reads ConstantAttribute and the description attribute
		/// from the property itself, replacing whatever the getter carried.
		/// </summary>
		public Property(object targetInstance, PropertyInfo property, string name) : this(targetInstance, property.GetMethod, property.GetCustomAttribute<ConstantAttribute>() != null, name)
		{
			this.Methods[0].DescriptionAttribute = property.GetCustomAttribute<LocalPropertyScrapedAttribute>();
		}
		public Property(object targetInstance, MethodInfo method, string name, IAttributeWithDescription propertyAttribute) : this(targetInstance, method, method.GetCustomAttribute<ConstantAttribute>() != null, name)
		{
			this.Methods[0].DescriptionAttribute = propertyAttribute;
		}
		public Property(object targetInstance, MethodInfo method, string name) : this(targetInstance, method, method.GetCustomAttribute<ConstantAttribute>() != null, name)
		{
		}
		/// <summary>
		/// Methods[0] is the description this base constructor added, and it is present only if
		/// that description was Valid. The null check keeps any description attribute
		/// MethodDescription already set.
		/// </summary>
		public Property(object targetInstance, MethodInfo method, bool isConstant, string name) : base(targetInstance, method, isConstant, name, TokenType.Property, OperatorPrecedence.Method, false)
		{
			if (this.Methods[0].DescriptionAttribute == null)
			{
				this.Methods[0].DescriptionAttribute = method.GetCustomAttribute<LocalPropertyScrapedAttribute>();
			}
		}
		/// <summary>
		/// Renders only the return type and the bold name; argument types are not shown.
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
					string[] lineParts = new string[]
					{
						"<color=lime>",
						Token.GetTypeString(methodDescription.GenericMethod.ReturnType),
						"</color> <b>",
						this.Name,
						" </b>\n",
						methodDescription.DescriptionAttribute.Description
					};
					descriptionLines[i] = string.Concat(lineParts);
				}
				result = descriptionLines;
			}
			return result;
		}
	}
}
