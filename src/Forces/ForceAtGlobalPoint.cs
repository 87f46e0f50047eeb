/*
 * A vehicle force applied at a fixed world-space point. Each Initialise stores the force, point
 * and type, scales the force by type, and returns the instance. The Force overload also logs an
 * error when a nonzero magnitude comes with a zero direction.
 */
namespace SeltaVel.Common.Forces
{
  using SeltaVel.Core.Logger;
  using Core.UniverseRepresentation;
  using Core.Units;
  using UnityEngine;

  public class ForceAtGlobalPoint : VehicleForceAbstract
  {
    private Vector3 _globalPosition;

    public ForceAtGlobalPoint Initialise(Vector3 force, Vector3 globalPosition, enumForceType type)
    {
      this.InitialiseBase(force, type);
      this._globalPosition = globalPosition;
      this.ScaleForceForType();
      return this;
    }

    public ForceAtGlobalPoint Initialise(Force force, Vector3 globalPosition, enumForceType type)
    {
      this.InitialiseBase(force.UnityVector, type);
      if (force.N > 0.0 && force.Direction.magnitude == 0.0)
        AdvLogger.LogError(string.Format("ForceAtGlobalPoint type {0} has non zero force but zero direction", (object) type));
      this._globalPosition = globalPosition;
      this.ScaleForceForType();
      return this;
    }

    public override void AddTorque(
      Vector3 lcom,
      Vector3 gcom,
      Quaternion vehicleRotation,
      ref Vector3 torque)
    {
      // Torque about the global centre of mass is r × F, with r measured in world space. For
      // example, a force of (0,0,10) applied 2 units along x from gcom gives a torque of
      // (0,-20,0).
      torque += Vector3.Cross(this._globalPosition - gcom, this.Force);
      // Excess torque is added only if it was set after the last InitialiseBase, because
      // InitialiseBase clears the flag.
      if (!this.ExcessTorqueSet)
        return;
      torque += this.ExcessTorque;
    }

    public override Vector3 GetGlobalPosition(IThreadedGameObject gameObject, Vector3 lcom)
    {
      return this._globalPosition;
    }
  }
}
