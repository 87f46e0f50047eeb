/*
 * Splits an expression string into tokens. Numeric literals are read directly, and everything else
 * is matched against the context's token set by the longest case-insensitive name. It tracks
 * whether the previous token was an operand. That decides which tokens may match next, through
 * ComesAfterOperand, and a digit or '.' is read as a number only where an operand may start.
 */
using System;
using System.Globalization;

namespace SeltaVel.Common.Circuits {
    public class TokenizerAlt
    {

        public TokenizerAlt(Context context)
        {
            _tokens = context.GetAllTokens();
        }

        public TokenizerAlt(string str, Context context) : this(context)
        {
            SetString(str);
        }

        public void SetString(string str)
        {
            // The appended '\0' stops the space, digit and name scans at the end instead of
            // indexing past the string.
            _str = str + "\0";
            _lastTokenWasOperand = false;
            _tokenStart = 0;
        }

        public Token NextToken()
        {

            CurrentToken = null;
            int index = _tokenStart;
            char ch = _str[index];
            while (ch == ' ')
            {
                index++;
                ch = _str[index];
            }
            _tokenStart = index;
            // Reads digits with at most one '.', so "3.5.2" yields 3.5 and the next token starts
            // at the second '.'.
            if (!_lastTokenWasOperand && (char.IsDigit(ch) || ch == '.'))
            {
                bool decimalFound = false;
                char currentChar = ch;

                while (char.IsDigit(currentChar) || (!decimalFound && currentChar == '.'))
                {
                    decimalFound |= currentChar == '.';
                    currentChar = _str[++index];
                }

                int tokenStringLength = index - _tokenStart;

                // A lone '.' is not a number; the index is reset so name matching handles it.
                if (tokenStringLength == 1 && ch == '.')
                {
                    index = _tokenStart;
                }
                else
                {
                    // InvariantCulture makes '.' the decimal separator under any locale. The value
                    // is wrapped in a ConstantInstance whose GetValue becomes a Property token.
                    float newConstValue = float.Parse(_str.Substring(_tokenStart, index - _tokenStart), CultureInfo.InvariantCulture);
                    ConstantInstance<float> constInstance = new ConstantInstance<float>(newConstValue);
                    CurrentToken = new Property(constInstance, ((Func<float>)constInstance.GetValue).Method, newConstValue.ToString());
                }
            }
            if (CurrentToken == null)
            {
                int thisTokenSize = 0;
                foreach (Token token in _tokens)
                {
                    // Tokens whose ComesAfterOperand disagrees with the current position are
                    // skipped.
                    if (token.ComesAfterOperand != _lastTokenWasOperand)
                    {
                        continue;
                    }

                    string tokenName = token.Name;
                    // Only a strictly longer case-insensitive match replaces the current one, so
                    // among equal lengths the earliest token wins.
                    if (thisTokenSize < tokenName.Length
                            && string.Compare(_str, index, tokenName, 0, tokenName.Length, true) == 0)
                    {
                        thisTokenSize = tokenName.Length;
                        CurrentToken = token;
                    }
                }
                index += thisTokenSize;
            }
            
            if (CurrentToken == null)
            {
                throw new ArgumentException($"Unrecognised character {ch}, {(int)ch}");
            }

            _tokenStart = index;
            _lastTokenWasOperand = CurrentToken.CountsAsOperand;
            return CurrentToken;
        }

        public Token CurrentToken { get; private set; }

        private string _str;
        private bool _lastTokenWasOperand = false;
        private int _tokenStart;
        private readonly Token[] _tokens;
    }

    /// <summary>
    /// Gives a literal value an instance method, GetValue, that the parser can call like any other
    /// property method.
    /// </summary>
    public class ConstantInstance<T> {
        [Constant]
        public T GetValue() {
            return value;
        }

        public ConstantInstance(T value) {
            this.value = value;
        }

        private readonly T value;
    }

}
