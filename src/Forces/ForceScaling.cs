/*
 * Scales a force vector in place by configured game factors chosen by force type. Init reads the
 * buoyancy and propulsion factors once, using double-checked locking. The unlocked _once test
 * skips the lock once setup is done, and the locked test stops two racing threads from both
 * reading the factors. Scale calls Init itself, so callers need no setup step.
 */
namespace SeltaVel.Common.Forces
{
  using PlayerProfiles;
  using UnityEngine;

  public static class ForceScaling
  {
    private static readonly object LOCK = new object();
    private static bool _once;
    private static GameConfigAttribute _buoyancyFactor;
    private static GameConfigAttribute _propFactor;

    public static void Init()
    {
      if (ForceScaling._once)
        return;
      lock (ForceScaling.LOCK)
      {
        if (ForceScaling._once)
          return;
        ForceScaling._buoyancyFactor = ConfigurableConstantsNow.Instance.FinalConstants.GetAttribute<BuoyancyFactorAttribute>();
        ForceScaling._propFactor = ConfigurableConstantsNow.Instance.FinalConstants.GetAttribute<PropulsionForceFactorAttribute>();
        ForceScaling._once = true;
      }
    }

    public static void Scale(enumForceType type, ref Vector3 force)
    {
      ForceScaling.Init();
      // Gravity, Drag, Buoyancy and Unmodified skip the propulsion factor. Every other type is
      // multiplied by it: a force of 10 with a factor of 1.5 becomes 15.
      switch (type)
      {
        case enumForceType.Gravity:
        case enumForceType.Drag:
        case enumForceType.Buoyancy:
        case enumForceType.Unmodified:
          break;
        default:
          force *= ForceScaling._propFactor.Value;
          break;
      }
      // Buoyancy, which skipped the propulsion factor, is multiplied by the buoyancy factor alone.
      if (type != enumForceType.Buoyancy)
        return;
      force *= ForceScaling._buoyancyFactor.Value;
    }
  }
}
