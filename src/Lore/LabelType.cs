/*
 * Two label styles; None is the zero default and Corners the only alternative.
 */
namespace SeltaVel.Common.Lore
{
    public enum LabelType
    {
        None,
        Corners,
    }
}
