/*
 * Abstract base fixing the contract of a description plus indexed input texts, and a placeholder
 * implementation that reports a chosen input count with blank texts.
 */
using System;

namespace SeltaVel.Common.Circuits
{
    public abstract class MethodAttribute : Attribute, IAttributeWithDescription, IAttributeWithData
    {
        public abstract string Description { get; }
        public abstract int GetInputCount();
        public abstract string GetInputString(int ii);
    }

    public class EmptyMethodAttribute : MethodAttribute
    {
        private readonly int _count;

        public EmptyMethodAttribute(int inputCount)
        {
            _count = inputCount;
        }

        public override string Description => "";

        public override int GetInputCount()
        {
            return _count;
        }

        public override string GetInputString(int ii)
        {
            // Returns blank for any index, even outside 0..count-1, so it never throws.
            return "";
        }
    }
}
