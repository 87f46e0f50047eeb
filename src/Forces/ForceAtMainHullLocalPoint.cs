/*
 * A vehicle force applied at a point in the main hull's local space, so the point moves and turns
 * with the vehicle. The Initialise overloads match the other force types: store, check the
 * direction when given a Force, scale by type, then return the instance.
 */
namespace SeltaVel.Common.Forces
{
  using Core.Logger;
  using Core.UniverseRepresentation;
  using Core.Units;
  using UnityEngine;

  public class ForceAtMainHullLocalPoint : VehicleForceAbstract
  {
    private Vector3 _localPosition;

    public ForceAtMainHullLocalPoint Initialise(Vector3 force, Vector3 position, enumForceType type)
    {
      this.InitialiseBase(force, type);
      this._localPosition = position;
      this.ScaleForceForType();
      return this;
    }

    public ForceAtMainHullLocalPoint Initialise(Force force, Vector3 position, enumForceType type)
    {
      this.InitialiseBase(force.UnityVector, type);
      if (force.N > 0.0 && force.Direction.magnitude == 0.0)
        AdvLogger.LogError(string.Format("ForceAtMainHullLocalPoint type {0} has non zero force but zero direction", (object) type));
      this._localPosition = position;
      this.ScaleForceForType();
      return this;
    }

    public override void AddTorque(
      Vector3 lcom,
      Vector3 gcom,
      Quaternion vehicleRotation,
      ref Vector3 torque)
    {
      // The local offset from the local centre of mass is rotated by the vehicle's rotation before
      // the cross product, so the offset and the force are in the same frame.
      torque += Vector3.Cross(vehicleRotation * (this._localPosition - lcom), this.Force);
      if (!this.ExcessTorqueSet)
        return;
      torque += this.ExcessTorque;
    }

    public override Vector3 GetGlobalPosition(IThreadedGameObject gameObject, Vector3 lcom)
    {
      // The stored point is converted to global space; lcom is not used for the position.
      return gameObject.SafeLocalToGlobal(this._localPosition);
    }
  }
}
