/*
 * Argument type of BlockAdded and BlockPartAdded; Added is the zero default.
 */
namespace SeltaVel.Common.Modules
{
    public enum Added
    {
        Added,
        Repaired,
    }
}
