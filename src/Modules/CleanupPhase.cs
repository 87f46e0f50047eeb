/*
 * Phase argument for CleanUpOnDestroy; External is zero, Internal the other case.
 */
namespace SeltaVel.Common.Modules
{
    public enum CleanUpPhase
    {
        External,
        Internal,
    }
}
