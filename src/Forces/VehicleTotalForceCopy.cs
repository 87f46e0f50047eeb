/*
 * A mutable force and torque total, plus a struct snapshot of it. MakeReadonlyCopy copies both
 * vectors into a new struct, so the snapshot does not follow later changes to the total.
 */
using UnityEngine;

namespace SeltaVel.Common.Forces
{
  public class VehicleTotalForceSet
  {
    public Vector3 Force { get; set; }

    public Vector3 Torque { get; set; }

    public VehicleTotalForceCopy MakeReadonlyCopy()
    {
      return new VehicleTotalForceCopy(this.Force, this.Torque);
    }
  }

  public struct VehicleTotalForceCopy
  {
    public Vector3 Force { get; set; }

    public Vector3 Torque { get; set; }

    public VehicleTotalForceCopy(Vector3 force, Vector3 torque)
    {
      this.Force = force;
      this.Torque = torque;
    }
  }
}
