/*
 * Attribute holding one string, the name passed at construction, in a public mutable field.
 */
using System;

namespace SeltaVel.Common.Circuits
{
    public class GenericReturnAttribute : Attribute
    {
        public string TypeGetterName;

        public GenericReturnAttribute(string typeGetterName)
        {
            TypeGetterName = typeGetterName;
        }
    }
}
