/*
 * Operator attribute preset to ObjectProperty precedence, not right-associative, with exactly one
 * described input.
 */
namespace SeltaVel.Common.Circuits
{
    public class ObjectPropertyAttribute : LocalOperatorScrapedAttribute
    {
        public ObjectPropertyAttribute(string tagAndKey, string name, string description, string inputDescription)
            : base(tagAndKey, name, OperatorPrecedence.ObjectProperty, false, description, inputDescription)
        {
        }
    }
}
