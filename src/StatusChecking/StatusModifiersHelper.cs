/*
 * Inlined extension that returns true when value and flags share at least one set bit, using a
 * plain bitwise AND.
 */
using System.Runtime.CompilerServices;

namespace SeltaVel.Common.StatusChecking
{
    public static class StatusModifiersHelper
	{

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool HasAFlagNoGarbage(this StatusModifiers value, StatusModifiers flags)
		{
			return (value & flags) != 0;
		}
	}
}
