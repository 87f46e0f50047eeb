/*
 * Names thirteen force categories, with General first and so the zero default.
 */
namespace SeltaVel.Common.Forces
{
    public enum enumForceType
    {
        General,
        ControlSurface,
        Buoyancy,
        Recoil,
        Balloon,
        Winching,
        LiftSurface,
        Propulsion,
        Stabilisation,
        Gravity,
        Drag,
        Sail,
        Unmodified,
    }
}
