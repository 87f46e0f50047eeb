// Replaces the outside expression library: splits a formula into numbers, names and symbols.
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleExpressionEngine
{
	public class Tokenizer
	{
		private readonly TextReader _reader;

		private char _char;

		public Tokenizer(TextReader reader)
		{
			_reader = reader;
			NextChar();
			NextToken();
		}

		public Token Token { get; private set; }

		public double Number { get; private set; }

		public string Identifier { get; private set; }

		public char Symbol { get; private set; }

		/// <summary>
		/// The current token as the formula wrote it, for error messages.
		/// </summary>
		public string Text => Token == Token.EOF ? "end of equation" : Token == Token.Symbol ? $"'{Symbol}'" : Token == Token.Number ? $"'{Number.ToString(CultureInfo.InvariantCulture)}'" : $"'{Identifier}'";

		private void NextChar()
		{
			int ch = _reader.Read();
			_char = ch < 0 ? '\0' : (char) ch;
		}

		public void NextToken()
		{
			while (char.IsWhiteSpace(_char)) NextChar();
			var sb = new StringBuilder();
			if (_char == '\0')
				Token = Token.EOF;
			else if (char.IsDigit(_char) || _char == '.')
			{
				bool point = false;
				while (char.IsDigit(_char) || (!point && _char == '.'))
				{
					point |= _char == '.';
					sb.Append(_char);
					NextChar();
				}

				if (!double.TryParse(sb.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
					throw new InvalidDataException($"Bad number '{sb}'");
				Number = number;
				Token = Token.Number;
			}
			else if (char.IsLetter(_char) || _char == '_')
			{
				while (char.IsLetterOrDigit(_char) || _char == '_')
				{
					sb.Append(_char);
					NextChar();
				}

				Identifier = sb.ToString();
				Token = Token.Identifier;
			}
			else
			{
				Symbol = _char;
				Token = Token.Symbol;
				NextChar();
			}
		}
	}
}
