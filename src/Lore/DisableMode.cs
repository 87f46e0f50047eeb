/*
 * Three modes, with None at zero and so the default value.
 */
namespace SeltaVel.Common.Lore
{
    public enum DisableMode
    {
        None,
        Disable,
        Destroy,
    }
}
