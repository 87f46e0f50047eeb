using System.Runtime.CompilerServices;
using SeltaVel.Common.Controls;

namespace SeltaVel.Common
{
    /// <summary>
    /// Flag tests for enums, kept as plain bitwise operations so no boxing garbage is made.
    /// </summary>
    public static class CommonEnumExt
    {
        //save garbage with a lot of bitwise operations

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool HasAFlagNoGarbage(this ResponseType value, ResponseType flags)
		{
			// True if any bit of the flags is set, not all of them.
			return (value & flags) != 0;
		}
    }
}
