/*
 * Bit flags; Warning is 0x2 and Connected 0x4, the reverse of their ShaderFlag order.
 */
using System;

namespace SeltaVel.Common.StatusChecking
{
    [Flags]
    public enum ShaderFlagCollection
    {
        None = 0,
        Issue = 0x1,
        Warning = 0x2,
        Connected = 0x4,
        MouseOver = 0x8,
        UnsafeConnection = 0x10
    }
}
