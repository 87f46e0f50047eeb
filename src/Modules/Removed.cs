/*
 * Removal reason passed to BlockRemoved and BlockPartRemoved; Killed is the zero default.
 */
namespace SeltaVel.Common.Modules
{
    public enum Removed
    {
        Killed,
        RemovedFromDesign,
    }
}
