/*
 * Six colour choices, White through Cyan; White is the zero default.
 */
namespace SeltaVel.Common.Lore
{
    public enum ColorCoding
    {
        White,
        Black,
        Green,
        Red,
        Blue,
        Cyan,
    }
}
