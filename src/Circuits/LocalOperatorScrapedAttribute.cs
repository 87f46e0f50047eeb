/*
 * Operator form of the method attribute. Its description and input texts are built as in
 * LocalMethodScrapedAttribute, and it also records the operator symbol, an optional second symbol
 * for split operators, a precedence level and whether the operator is right-associative. The two
 * constructors differ only in whether they set NameSecondHalf.
 */
using System.Collections.Generic;
using SeltaVel.Localisation.Widgets;

namespace SeltaVel.Common.Circuits
{
    public class LocalOperatorScrapedAttribute : MethodAttribute
    {
        public readonly string Name;
        /// <summary>
        /// Stays null unless the second constructor is used; the ternary in SomeMathFunctions
        /// passes "?" here as Name and ":" as this second half.
        /// </summary>
        public string NameSecondHalf;
        public OperatorPrecedence Precedence;

        private readonly LocalString _description;
        private readonly List<LocalString> _data = new List<LocalString>();
        /// <summary>
        /// Public and writable, unlike Name, though both constructors set it from their argument.
        /// </summary>
        public bool RightAssociative;

        public override string Description => _description.ToString();

        public override string GetInputString(int ii)
        {
            return _data[ii].ToString();
        }

        public override int GetInputCount()
        {
            return _data.Count;
        }

        public LocalOperatorScrapedAttribute(string tagAndKey, string name, OperatorPrecedence precedence, bool rightAssociative,
            string description, params string[] inputDescriptions)
        {
            Name = name;
            Precedence = precedence;
            RightAssociative = rightAssociative;
            _description = new LocalString(tagAndKey, description);

            for (var a = 0;
                a < inputDescriptions.Length;
                a++)
            {
                // Same key scheme as the method attribute: tagAndKey, then _input, then the
                // zero-based index.
                _data.Add(new LocalString(tagAndKey + "_input" + a, inputDescriptions[a]));
            }
        }

        /// <summary>
        /// For operators written in two pieces around their inputs, with name as the first token
        /// and nameSecondHalf as the second.
        /// </summary>
        public LocalOperatorScrapedAttribute(string tagAndKey, string name, string nameSecondHalf, OperatorPrecedence precedence, bool rightAssociative,
            string description, params string[] inputDescriptions)
        {
            Name = name;
            NameSecondHalf = nameSecondHalf;
            Precedence = precedence;
            RightAssociative = rightAssociative;
            _description = new LocalString(tagAndKey, description);

            for (var a = 0;
                a < inputDescriptions.Length;
                a++)
            {
                _data.Add(new LocalString(tagAndKey + "_input" + a, inputDescriptions[a]));
            }
        }
    }
}
