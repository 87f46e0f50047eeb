/*
 * Visibility options whose non-zero values each occupy a separate bit, with None at zero.
 */
namespace SeltaVel.Common.Lore
{
    public enum VisibilityFlags
    {
        None = 0,
        OutsideOfBuildMode = 1,
        AllTeams = 2,
        Always = 4,
    }
}
