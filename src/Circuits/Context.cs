/*
 * Collects expression tokens by reflecting over objects passed to AddContext, and hands them out
 * as typed arrays. A public instance method is registered by the first of ObjectPropertyAttribute,
 * LocalOperatorScrapedAttribute, MethodAttribute or LocalPropertyScrapedAttribute it carries, and
 * a public instance property by LocalPropertyScrapedAttribute. Tokens are kept in two name-keyed
 * dictionaries, so the same key can appear in both. A name already held by a token of the same
 * kind gains an overload; any other clash is logged and the member skipped. AddContext marks the
 * cache stale, and every getter rebuilds the arrays before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
namespace SeltaVel.Common.Circuits
{
	public class Context
	{
		public Context()
		{
			this._afterOperandTokens = new Dictionary<string, Token>();
			this._afterOperatorTokens = new Dictionary<string, Token>();
		}
		/// <summary>
		/// Returns the cached array itself. An array obtained before an AddContext call lacks the
		/// tokens that call adds, and the next getter call builds new arrays.
		/// </summary>
		public Token[] GetAllTokens()
		{
			if (this._modified)
			{
				this.CreateTokenArrays();
			}
			return this._allTokens;
		}
		public MethodToken[] GetFunctionTokens()
		{
			if (this._modified)
			{
				this.CreateTokenArrays();
			}
			return this._functionTokens;
		}
		/// <summary>
		/// Also contains the ternary operators, which the dictionaries hold only through their
		/// halves.
		/// </summary>
		public MethodToken[] GetOperatorTokens()
		{
			if (this._modified)
			{
				this.CreateTokenArrays();
			}
			return this._operatorTokens;
		}
		public Property[] GetPropertyTokens()
		{
			if (this._modified)
			{
				this.CreateTokenArrays();
			}
			return this._propertyTokens;
		}
		public ObjectProperty[] GetObjectPropertyTokens()
		{
			if (this._modified)
			{
				this.CreateTokenArrays();
			}
			return this._objectPropertyTokens;
		}
		/// <summary>
		/// Rebuilds every cached array in one pass from both dictionaries. The special punctuation
		/// tokens go only into the all-tokens array.
		/// </summary>
		private void CreateTokenArrays()
		{
			List<Token> list = this._afterOperandTokens.Values.ToList<Token>().Concat(this._afterOperatorTokens.Values).ToList<Token>();
			this._allTokens = list.Concat(this._specialTokens).ToArray<Token>();
			// Filtering by TokenType and then casting depends on each token's type matching its
			// class, which is true of the tokens the Add methods create.
			Token[] functions = list.FindAll((Token x) => x.TokenType == TokenType.Method).ToArray<Token>();
			this._functionTokens = Array.ConvertAll<Token, MethodToken>(functions, (Token x) => (MethodToken)x);
			// ObjectProperty derives from UnaryOperator but carries TokenType.ObjectProperty, so
			// it is kept out of this operator list and collected separately below.
			Token[] second = list.FindAll((Token x) => x.TokenType == TokenType.UnaryOperator || x.TokenType == TokenType.BinaryOperator || x.TokenType == TokenType.TernaryOperator).ToArray<Token>();
			// A new ternary operator is stored only as its two halves, so the operator itself is
			// recovered from each first-half token.
			TernaryOperator[] first = (from x in list.FindAll((Token x) => x.TokenType == TokenType.TernaryOperatorFirstHalf)
			select ((TernaryOperatorFirstHalf)x).TernaryOperator).ToArray<TernaryOperator>();
			Token[] operators = second.Concat<Token>(first).ToArray<Token>();
			this._operatorTokens = Array.ConvertAll<Token, MethodToken>(operators, (Token x) => (MethodToken)x);
			Token[] properties = list.FindAll((Token x) => x.TokenType == TokenType.Property).ToArray<Token>();
			this._propertyTokens = Array.ConvertAll<Token, Property>(properties, (Token x) => (Property)x);
			Token[] objectProperties = list.FindAll((Token x) => x.TokenType == TokenType.ObjectProperty).ToArray<Token>();
			this._objectPropertyTokens = Array.ConvertAll<Token, ObjectProperty>(objectProperties, (Token x) => (ObjectProperty)x);
			// Cleared only after every array is assigned, so if an exception is thrown partway the
			// flag stays set and the next getter tries again.
			this._modified = false;
		}
		/// <summary>
		/// obj must not be null, because its runtime type is read. The flag is set first so that
		/// any later getter call rebuilds.
		/// </summary>
		public void AddContext(object obj)
		{
			this._modified = true;
			Type type = obj.GetType();
			MethodInfo[] methods = type.GetMethods(BindingFlags.Instance | BindingFlags.Public);
			for (int i = 0; i < methods.Length; i++)
			{
				// Because of the else-if chain, a method with several of these attributes is
				// registered once, under the first in this order; a method with none is ignored.
				MethodInfo method = methods[i];
				ObjectPropertyAttribute objectPropertyAttribute = method.GetCustomAttribute<ObjectPropertyAttribute>();
				if (objectPropertyAttribute != null)
				{
					this.AddObjectProperty(obj, method, objectPropertyAttribute);
				}
				else
				{
					LocalOperatorScrapedAttribute operatorAttribute = method.GetCustomAttribute<LocalOperatorScrapedAttribute>();
					if (operatorAttribute != null)
					{
						this.AddOperator(obj, method, operatorAttribute);
					}
					else
					{
						MethodAttribute methodAttribute = method.GetCustomAttribute<MethodAttribute>();
						if (methodAttribute != null)
						{
							this.AddMethod(obj, method, methodAttribute);
						}
						else
						{
							LocalPropertyScrapedAttribute propertyAttribute = method.GetCustomAttribute<LocalPropertyScrapedAttribute>();
							if (propertyAttribute != null)
							{
								this.AddProperty(obj, method, propertyAttribute);
							}
						}
					}
				}
			}
			// Properties are scraped after methods, so a property whose name a method already took
			// in _afterOperatorTokens is refused with an error.
			PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
			int j = 0;
			int count = properties.Length;
			while (j < count)
			{
				PropertyInfo property = properties[j];
				LocalPropertyScrapedAttribute propertyAttribute = property.GetCustomAttribute<LocalPropertyScrapedAttribute>();
				if (propertyAttribute != null)
				{
					this.AddProperty(obj, property, propertyAttribute);
				}
				j++;
			}
		}
		/// <summary>
		/// Registers a plain function under its C# method name, after checking that its parameter
		/// count equals the attribute's declared input count.
		/// </summary>
		private void AddMethod(object targetInstance, MethodInfo method, MethodAttribute methodAttribute)
		{
			ParameterInfo[] parameters = method.GetParameters();
			if (parameters.Length != methodAttribute.GetInputCount())
			{
				AdvLogger.LogError(string.Format("You have a ({0}) with the wrong number of inputs described", method));
			}
			else
			{
				Token token;
				// Any MethodToken subclass already stored under this name takes the overload,
				// including a unary operator or a property kept in the same dictionary. A property
				// only logs a warning from AddOverload.
				if (this._afterOperatorTokens.TryGetValue(method.Name, out token))
				{
					MethodToken methodToken = token as MethodToken;
					if (methodToken != null)
					{
						methodToken.AddOverload(targetInstance, method);
					}
					else
					{
						AdvLogger.LogError(string.Format("You have a method ({0}) with the same name as an operator of a different type", method));
					}
				}
				else
				{
					// A new function token gets TokenType.Method and function precedence. Its Name
					// falls back to method.Name because no name is passed.
					this._afterOperatorTokens[method.Name] = new MethodToken(targetInstance, method, null, TokenType.Method, OperatorPrecedence.Method, false);
				}
			}
		}
		/// <summary>
		/// Object properties are keyed by the attribute's Name rather than the method name, and
		/// share _afterOperandTokens with binary operators and ternary halves.
		/// </summary>
		private void AddObjectProperty(object targetInstance, MethodInfo method, ObjectPropertyAttribute objectPropertyAttribute)
		{
			ParameterInfo[] parameters = method.GetParameters();
			if (parameters.Length != objectPropertyAttribute.GetInputCount())
			{
				AdvLogger.LogError(string.Format("You have a ({0}) with the wrong number of inputs described", method));
			}
			else
			{
				Token token;
				if (this._afterOperandTokens.TryGetValue(objectPropertyAttribute.Name, out token))
				{
					ObjectProperty objectProperty = token as ObjectProperty;
					if (objectProperty != null)
					{
						objectProperty.AddOverload(targetInstance, method);
					}
					else
					{
						AdvLogger.LogError(string.Format("You have a object property ({0}) with the same name as an operator of a different type", method));
					}
				}
				else
				{
					this._afterOperandTokens[objectPropertyAttribute.Name] = new ObjectProperty(targetInstance, method);
				}
			}
		}
		/// <summary>
		/// An operator needs one to three parameters, matching the attribute's count, and a
		/// non-void return; the count alone then picks unary, binary or ternary. Unary and binary
		/// tokens are keyed by the C# method name, while their own Name comes from the attribute.
		/// </summary>
		private void AddOperator(object targetInstance, MethodInfo method, LocalOperatorScrapedAttribute operatorAttribute)
		{
			ParameterInfo[] parameters = method.GetParameters();
			if (parameters.Length != operatorAttribute.GetInputCount() || parameters.Length < 1 || parameters.Length > 3)
			{
				AdvLogger.LogError(string.Format("You have an operator ({0}) with the wrong number of inputs described", method));
			}
			else
			{
				if (method.ReturnType == typeof(void))
				{
					AdvLogger.LogError(string.Format("You have an operator ({0}) with no return value", method));
				}
				else
				{
					int inputCount = parameters.Length;
					// Unary tokens go in _afterOperatorTokens and binary ones in
					// _afterOperandTokens, so methods with the same name can be registered as both
					// a unary and a binary operator.
					if (inputCount == 1)
					{
						Token token;
						if (this._afterOperatorTokens.TryGetValue(method.Name, out token))
						{
							UnaryOperator unaryOperator = token as UnaryOperator;
							if (unaryOperator != null)
							{
								unaryOperator.AddOverload(targetInstance, method);
							}
							else
							{
								AdvLogger.LogError(string.Format("You have an operator ({0}) with the same name as a operator of a different type", method));
							}
						}
						else
						{
							this._afterOperatorTokens[method.Name] = new UnaryOperator(targetInstance, method);
						}
					}
					else
					{
						if (inputCount == 2)
						{
							Token token;
							if (this._afterOperandTokens.TryGetValue(method.Name, out token))
							{
								BinaryOperator binaryOperator = token as BinaryOperator;
								if (binaryOperator != null)
								{
									binaryOperator.AddOverload(targetInstance, method);
								}
								else
								{
									AdvLogger.LogError(string.Format("You have an operator ({0}) with the same name as a operator of a different type", method));
								}
							}
							else
							{
								this._afterOperandTokens[method.Name] = new BinaryOperator(targetInstance, method);
							}
						}
						else
						{
							if (inputCount == 3)
							{
								Token token;
								if (this._afterOperandTokens.TryGetValue(method.Name, out token))
								{
									TernaryOperator ternaryOperator = token as TernaryOperator;
									if (ternaryOperator != null)
									{
										ternaryOperator.AddOverload(targetInstance, method);
									}
									else
									{
										AdvLogger.LogError(string.Format("You have an operator ({0}) with the same name as a operator of a different type", method));
									}
								}
								else
								{
									// Both halves are stored in _afterOperandTokens under their
									// own attribute names. The ternary token itself is reached
									// later through FirstHalf.TernaryOperator.
									TernaryOperator ternaryOperator = new TernaryOperator(targetInstance, method);
									this._afterOperandTokens[ternaryOperator.FirstHalf.Name] = ternaryOperator.FirstHalf;
									this._afterOperandTokens[ternaryOperator.SecondHalf.Name] = ternaryOperator.SecondHalf;
								}
							}
						}
					}
				}
			}
		}
		private void AddProperty(object targetInstance, PropertyInfo property, LocalPropertyScrapedAttribute propertyAttribute)
		{
			this.AddProperty(targetInstance, property, propertyAttribute, property.Name);
		}
		/// <summary>
		/// Properties are keyed by their member name and are never overloaded: a name already in
		/// _afterOperatorTokens, whether from a method, an operator or an earlier property, is
		/// refused. This PropertyInfo path logs refusals as errors, while the MethodInfo path below
		/// logs them as warnings.
		/// </summary>
		private void AddProperty(object targetInstance, PropertyInfo property, LocalPropertyScrapedAttribute propertyAttribute, string name)
		{
			if (property.PropertyType == typeof(void))
			{
				AdvLogger.LogError(string.Format("You have a property ({0}) with no return value", property));
			}
			else
			{
				if (this._afterOperatorTokens.ContainsKey(name))
				{
					AdvLogger.LogError(string.Format("You have a property ({0}) with the same name as a different operand", property));
				}
				else
				{
					this._afterOperatorTokens[name] = new Property(targetInstance, property, name);
				}
			}
		}
		private void AddProperty(object targetInstance, MethodInfo method, LocalPropertyScrapedAttribute propertyAttribute)
		{
			this.AddProperty(targetInstance, method, propertyAttribute, method.Name);
		}
		/// <summary>
		/// Handles methods tagged as properties. The name check covers only _afterOperatorTokens,
		/// so a binary operator or object property with the same name does not block it.
		/// </summary>
		private void AddProperty(object targetInstance, MethodInfo method, LocalPropertyScrapedAttribute propertyAttribute, string name)
		{
			if (method.ReturnType == typeof(void))
			{
				AdvLogger.LogWarning(string.Format("You have a property ({0}) with no return value", method));
			}
			else
			{
				if (this._afterOperatorTokens.ContainsKey(name))
				{
					AdvLogger.LogWarning(string.Format("You have a property ({0}) with the same name as a different operand", method));
				}
				else
				{
					this._afterOperatorTokens[name] = new Property(targetInstance, method, name, propertyAttribute);
				}
			}
		}
		/// <summary>
		/// Starts true so that the first getter call builds the arrays even if AddContext was never
		/// called.
		/// </summary>
		private bool _modified = true;
		/// <summary>
		/// Holds object properties, binary operators and ternary halves by name, separately from
		/// the dictionary below.
		/// </summary>
		private Dictionary<string, Token> _afterOperandTokens;
		/// <summary>
		/// Holds functions, unary operators and properties by name.
		/// </summary>
		private Dictionary<string, Token> _afterOperatorTokens;
		/// <summary>
		/// The shared static punctuation tokens, which are added only to the all-tokens array.
		/// </summary>
		private readonly Token[] _specialTokens = new Token[]
		{
			Token.EndOfString,
			Token.OpenParenthesis,
			Token.CloseParenthesis,
			Token.Comma
		};
		private Token[] _allTokens;
		private MethodToken[] _functionTokens;
		private MethodToken[] _operatorTokens;
		private Property[] _propertyTokens;
		private ObjectProperty[] _objectPropertyTokens;
	}
}
