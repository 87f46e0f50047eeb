/*
 * Stores a local position, a local direction, and the callback to run with a bool when the
 * obscuration state changes. It also keeps which obscuration type access must pass through, which
 * defaults to Air.
 */
namespace SeltaVel.Common.ExternalAccess
{
  using System;
  using Core.Types;

  public class ObscurationCheck
  {
    private readonly Vector3i localPosition;
    private readonly Vector3i localDirection;
    private readonly Action<bool> OnObscurationStateChanged;
    public ObscurationType RequiresAccessThrough = ObscurationType.Air;

    public ObscurationCheck(
      Vector3i localPosition,
      Vector3i localDirection,
      Action<bool> onStateChanged)
    {
      this.localPosition = localPosition;
      this.localDirection = localDirection;
      this.OnObscurationStateChanged = onStateChanged;
    }
  }
}
