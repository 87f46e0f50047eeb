/*
 * Limit modes: Off (zero), LowCut or HighCut.
 */
namespace SeltaVel.Constructs.Modules.Main.ChunkControls
{
    public enum LimitType
    {
        Off, LowCut, HighCut
    }
}
