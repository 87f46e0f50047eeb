// Replaces the outside expression library: parses + - * /, unary signs, brackets, numbers, names
// and calls into a Node, checking names and argument counts against the lists given.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SimpleExpressionEngine
{
	public class Parser
	{
		private readonly Tokenizer _tokenizer;

		public Parser(Tokenizer tokenizer)
		{
			_tokenizer = tokenizer;
		}

		/// <summary>
		/// The functions a formula may call, with their argument counts; null allows any.
		/// </summary>
		public Dictionary<string, int> AvailableMethods { get; set; }

		/// <summary>
		/// The names a formula may read; null allows any.
		/// </summary>
		public List<string> AvailableProperties { get; set; }

		public Node ParseExpression()
		{
			var node = ParseAddSubtract();
			if (_tokenizer.Token != Token.EOF) throw Unexpected();
			return node;
		}

		private InvalidDataException Unexpected() => new InvalidDataException("Unexpected " + _tokenizer.Text);

		private bool IsSymbol(char c) => _tokenizer.Token == Token.Symbol && _tokenizer.Symbol == c;

		private Node ParseAddSubtract()
		{
			var left = ParseMultiplyDivide();
			while (IsSymbol('+') || IsSymbol('-'))
			{
				bool add = _tokenizer.Symbol == '+';
				_tokenizer.NextToken();
				Node a = left, b = ParseMultiplyDivide();
				left = add ? new NodeOf(c => a.Eval(c) + b.Eval(c)) : new NodeOf(c => a.Eval(c) - b.Eval(c));
			}

			return left;
		}

		private Node ParseMultiplyDivide()
		{
			var left = ParseUnary();
			while (IsSymbol('*') || IsSymbol('/'))
			{
				bool multiply = _tokenizer.Symbol == '*';
				_tokenizer.NextToken();
				Node a = left, b = ParseUnary();
				left = multiply ? new NodeOf(c => a.Eval(c) * b.Eval(c)) : new NodeOf(c => a.Eval(c) / b.Eval(c));
			}

			return left;
		}

		private Node ParseUnary()
		{
			if (IsSymbol('+'))
			{
				_tokenizer.NextToken();
				return ParseUnary();
			}

			if (IsSymbol('-'))
			{
				_tokenizer.NextToken();
				var operand = ParseUnary();
				return new NodeOf(c => -operand.Eval(c));
			}

			return ParseLeaf();
		}

		private Node ParseLeaf()
		{
			if (_tokenizer.Token == Token.Number)
			{
				double number = _tokenizer.Number;
				_tokenizer.NextToken();
				return new NodeOf(c => number);
			}

			if (IsSymbol('('))
			{
				_tokenizer.NextToken();
				var node = ParseAddSubtract();
				if (!IsSymbol(')')) throw Unexpected();
				_tokenizer.NextToken();
				return node;
			}

			if (_tokenizer.Token != Token.Identifier) throw Unexpected();
			string name = _tokenizer.Identifier;
			_tokenizer.NextToken();
			if (!IsSymbol('('))
			{
				if (AvailableProperties != null && !AvailableProperties.Contains(name))
					throw new InvalidDataException($"Unknown variable '{name}'");
				return new NodeOf(c => c.ResolveVariable(name));
			}

			_tokenizer.NextToken();
			var arguments = new List<Node>();
			if (!IsSymbol(')'))
			{
				arguments.Add(ParseAddSubtract());
				while (IsSymbol(','))
				{
					_tokenizer.NextToken();
					arguments.Add(ParseAddSubtract());
				}

				if (!IsSymbol(')')) throw Unexpected();
			}

			_tokenizer.NextToken();
			if (AvailableMethods != null)
			{
				if (!AvailableMethods.TryGetValue(name, out int count))
					throw new InvalidDataException($"Unknown function '{name}'");
				if (count != arguments.Count)
					throw new InvalidDataException($"'{name}' takes {count} argument{(count == 1 ? "" : "s")}");
			}

			return new NodeOf(c => c.CallFunction(name, arguments.Select(a => a.Eval(c)).ToArray()));
		}
	}
}
