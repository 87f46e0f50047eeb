/*
 * Base type for expression tokens. It holds a name and a TokenType, and sets default
 * ComesAfterOperand and CountsAsOperand flags that subclasses override. It also holds the shared
 * punctuation tokens and maps types to readable names for help text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace SeltaVel.Common.Circuits
{
	public class Token
	{
		public TokenType TokenType { get; protected set; }
		public string Name { get; protected set; }
		public virtual bool CountsAsOperand
		{
			get
			{
				return this.TokenType == TokenType.CloseParenthesis;
			}
		}
		public virtual bool ComesAfterOperand
		{
			get
			{
				return this.TokenType == TokenType.EndOfString || this.TokenType == TokenType.CloseParenthesis || this.TokenType == TokenType.Comma;
			}
		}
		protected Token(string name, TokenType type)
		{
			this.Name = name;
			this.TokenType = type;
		}
		/// <summary>
		/// Looks up a readable name and falls back to the CLR type name, so typeof(float) gives
		/// number and typeof(int) gives Int32.
		/// </summary>
		protected static string GetTypeString(Type type)
		{
			string s;
			string result;
			if (Token.TypeDescriptionStrings.TryGetValue(type, out s))
			{
				result = s;
			}
			else
			{
				result = type.Name;
			}
			return result;
		}
		/// <summary>
		/// The end marker is named with the NUL character.
		/// </summary>
		public static Token EndOfString = new Token("\0", TokenType.EndOfString);
		public static Token OpenParenthesis = new Token("(", TokenType.OpenParenthesis);
		public static Token CloseParenthesis = new Token(")", TokenType.CloseParenthesis);
		public static Token Comma = new Token(",", TokenType.Comma);
		/// <summary>
		/// Public and mutable, so entries added here change every help line built afterwards.
		/// </summary>
		public static Dictionary<Type, string> TypeDescriptionStrings = new Dictionary<Type, string>
		{
			{
				typeof(float),
				"number"
			},
			{
				typeof(Vector3),
				"vector"
			},
			{
				typeof(Quaternion),
				"rotation"
			}
		};
	}
}
