/*
 * Empty marker attribute; every member of SomeMathFunctions carries it.
 */
using System;

namespace SeltaVel.Common.Circuits
{
    public class ConstantAttribute : Attribute
    {
    }  
}
