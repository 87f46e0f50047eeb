/*
 * Bit flags; AlwaysDisplay is zero (no bits) and DeadOrRenderingElsewhere is 1|2 = 3.
 */
using System;

namespace SeltaVel.Constructs.Blocks.Parts
{
    [Flags]
    public enum DontDisplayIf
    {
        Dead = 1,
        RenderingElsewhere = 2,
        AlwaysDisplay = 0,
        DeadOrRenderingElsewhere = Dead | RenderingElsewhere,
    }
}
