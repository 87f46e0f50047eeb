/*
 * Represents a named callable token backed by a list of overloads, each a MethodDescription built
 * from a MethodInfo and its target instance. The constructor adds the first overload and
 * AddOverload appends later ones. SelectOverload matches argument types to the first fitting
 * overload and returns a callable, closed MethodInfo. Descriptions whose Valid flag is false are
 * dropped, so Methods can be empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
namespace SeltaVel.Common.Circuits
{
	public class MethodToken : PrecedenceToken
	{
		public List<MethodDescription> Methods { get; protected set; }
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
				return false;
			}
		}
		/// <summary>
		/// Renders one help line per overload: the return type, the bold name, then each argument's
		/// type and input string, comma-separated inside parentheses. An excluded token yields an
		/// empty array.
		/// </summary>
		public virtual string[] GetDescriptionString()
		{
			string[] result;
			if (this._excludeFromDocumentation)
			{
				result = new string[0];
			}
			else
			{
				string[] array = new string[this.Methods.Count];
				for (int i = 0; i < this.Methods.Count; i++)
				{
					MethodDescription methodDescription = this.Methods[i];
					Type[] argumentTypes = methodDescription.ArgumentTypes;
					string[] array2 = new string[argumentTypes.Length];
					for (int j = 0; j < argumentTypes.Length; j++)
					{
						array2[j] = string.Concat(new string[]
						{
							"<color=cyan>",
							Token.GetTypeString(argumentTypes[j]),
							"</color> <color=orange>",
							methodDescription.InputsAttribute.GetInputString(j),
							"</color>"
						});
					}
					array[i] = string.Concat(new string[]
					{
						"<color=lime>",
						Token.GetTypeString(methodDescription.GenericMethod.ReturnType),
						"</color> <b>",
						this.Name,
						"</b>(",
						Strings.CommaSeparate<string>(array2.ToList<string>(), (string s) => s, true),
						")\n",
						methodDescription.DescriptionAttribute.Description
					});
				}
				result = array;
			}
			return result;
		}
		public MethodToken(object targetInstance, MethodInfo method, string name = null, TokenType type = TokenType.Method, OperatorPrecedence precedence = OperatorPrecedence.Method, bool rightAssociative = false) : this(targetInstance, method, method.GetCustomAttribute<ConstantAttribute>() != null, name, type, precedence, rightAssociative)
		{
		}
		/// <summary>
		/// Name defaults to method.Name when null is passed. Subclasses pass their own TokenType,
		/// precedence and associativity.
		/// </summary>
		public MethodToken(object targetInstance, MethodInfo method, bool isConstant, string name = null, TokenType type = TokenType.Method, OperatorPrecedence precedence = OperatorPrecedence.Method, bool rightAssociative = false) : base(name ?? method.Name, type, precedence, rightAssociative)
		{
			this.Methods = new List<MethodDescription>();
			MethodDescription methodDescription = new MethodDescription(targetInstance, method, isConstant);
			if (methodDescription.Valid)
			{
				this.Methods.Add(methodDescription);
			}
			// ExcludeFromDocumentationAttribute is read only from the first method, so overloads
			// added later cannot change this flag.
			if (method.GetCustomAttribute<ExcludeFromDocumentationAttribute>() != null)
			{
				this._excludeFromDocumentation = true;
			}
		}
		public void AddOverload(object targetInstance, MethodInfo method)
		{
			this.AddOverload(targetInstance, method, method.GetCustomAttribute<ConstantAttribute>() != null);
		}
		/// <summary>
		/// Property tokens refuse overloads with a warning, even though they derive from this
		/// class.
		/// </summary>
		public void AddOverload(object targetInstance, MethodInfo method, bool isConstant)
		{
			if (base.TokenType == TokenType.Property)
			{
				AdvLogger.LogWarning(string.Format("You are trying to add an overload to property ({0})", method));
			}
			else
			{
				MethodDescription methodDescription = new MethodDescription(targetInstance, method, isConstant);
				if (methodDescription.Valid)
				{
					this.Methods.Add(methodDescription);
				}
			}
		}
		/// <summary>
		/// Tries overloads in registration order and returns the first whose types match exactly;
		/// no conversion or base-type match is attempted. Each generic parameter binds to the first
		/// argument type it meets, and every later use must equal that type. With parameters (T,
		/// T), the arguments (float, float) bind T to float, while (float, Vector3) fail. Returns
		/// null and sets method to null when nothing matches.
		/// </summary>
		public MethodDescription SelectOverload(Type[] argumentTypes, out MethodInfo method)
		{
			foreach (MethodDescription methodDescription in this.Methods)
			{
				if (argumentTypes.Length == methodDescription.ArgumentTypes.Length)
				{
					Dictionary<Type, Type> bindings = new Dictionary<Type, Type>();
					bool matches = true;
					for (int i = 0; i < argumentTypes.Length; i++)
					{
						Type argumentType = argumentTypes[i];
						Type parameterType = methodDescription.ArgumentTypes[i];
						if (parameterType.IsGenericParameter)
						{
							Type boundType;
							if (bindings.TryGetValue(parameterType, out boundType))
							{
								if (argumentType != boundType)
								{
									matches = false;
									break;
								}
							}
							else
							{
								bindings[parameterType] = argumentType;
							}
						}
						else
						{
							if (methodDescription.ArgumentTypes[i] != argumentTypes[i])
							{
								matches = false;
								break;
							}
						}
					}
					if (matches)
					{
						MethodInfo genericMethod = methodDescription.GenericMethod;
						// A generic argument bound by no parameter, such as one used only in the
						// return type, is filled with the result of GetReturnType before the
						// method is closed.
						if (genericMethod.IsGenericMethod)
						{
							Type[] genericArguments = genericMethod.GetGenericArguments();
							Type[] typeArguments = new Type[genericArguments.Length];
							for (int j = 0; j < genericArguments.Length; j++)
							{
								Type genericArgument = genericArguments[j];
								Type boundType;
								if (bindings.TryGetValue(genericArgument, out boundType))
								{
									typeArguments[j] = boundType;
								}
								else
								{
									typeArguments[j] = methodDescription.GetReturnType();
								}
							}
							method = genericMethod.MakeGenericMethod(typeArguments);
						}
						else
						{
							method = genericMethod;
						}
						return methodDescription;
					}
				}
			}
			method = null;
			return null;
		}
		/// <summary>
		/// Set by the constructor when the first method has ExcludeFromDocumentationAttribute.
		/// Every GetDescriptionString override checks it.
		/// </summary>
		protected bool _excludeFromDocumentation = false;
	}
}
