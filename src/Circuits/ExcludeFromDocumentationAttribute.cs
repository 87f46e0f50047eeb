/*
 * Empty marker attribute; its presence on a member is all it conveys.
 */
using System;

namespace SeltaVel.Common.Circuits
{
    public class ExcludeFromDocumentationAttribute : Attribute
    {
    }
}
