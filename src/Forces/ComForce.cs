/*
 * A vehicle force that acts at the centre of mass, so it adds no torque. Its global position is
 * the local centre of mass converted to global space. Both Initialise overloads store the force
 * and type, scale the force by type, and return the instance so it can be chained after taking it
 * from a pool.
 */
namespace SeltaVel.Common.Forces
{
  using Core.Logger;
  using Core.UniverseRepresentation;
  using Core.Units;
  using UnityEngine;


  public class ComForce : VehicleForceAbstract
  {
    public ComForce Initialise(Vector3 force, enumForceType type)
    {
      this.InitialiseBase(force, type);
      this.ScaleForceForType();
      return this;
    }

    public ComForce Initialise(Force force, enumForceType type)
    {
      this.InitialiseBase(force.UnityVector, type);
      if (force.N > 0.0 && force.Direction.magnitude == 0.0)
        AdvLogger.LogError(string.Format("ComForce type {0} has non zero force but zero direction", (object) type));
      this.ScaleForceForType();
      return this;
    }

    public override void AddTorque(
      Vector3 lcom,
      Vector3 gcom,
      Quaternion vehicleRotation,
      ref Vector3 torque)
    {
    }

    public override Vector3 GetGlobalPosition(IThreadedGameObject gameObject, Vector3 lcom)
    {
      return gameObject.SafeLocalToGlobal(lcom);
    }
  }
}
