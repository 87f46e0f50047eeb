/*
 * Bit flags holding only IsBuildMode at 0x1, with None as zero.
 */
using System;

namespace SeltaVel.Common.StatusChecking
{
    [Flags]
    public enum StatusModifiers
    {
        None = 0x0,
        IsBuildMode = 0x1,
    }
}
