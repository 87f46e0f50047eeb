/*
 * Five tip kinds, with None as the zero default.
 */
namespace SeltaVel.Core.Drawing
{
    public enum TipType
    {
        None,
        Blockade,
        AvailablePositions,
        UnavailablePositions,
        SupplyGroup,
    }
}
