/*
 * Base for pooled vehicle forces. A subclass calls InitialiseBase to set the force, the type and
 * the current frame and to clear the excess-torque flag. It then calls ScaleForceForType to apply
 * ForceScaling, and supplies its own torque and position.
 */
namespace SeltaVel.Common.Forces
{
  using Core.ObjectPooling.Concurrency.Simple;
  using Core.Timing;
  using Core.UniverseRepresentation;
  using UnityEngine;


  public abstract class VehicleForceAbstract : Recyclable, IVehicleForce
  {
    /// <summary>
    /// Only the flag is cleared on reinitialisation; the stored value stays until ExcessTorque is
    /// set again.
    /// </summary>
    private Vector3 _excessTorque = Vector3.zero;

    public ulong Frame { get; private set; }

    public Vector3 Force { get; private set; }

    public enumForceType Type { get; private set; }

    public bool ExcessTorqueSet { get; set; }

    public abstract void AddTorque(Vector3 lcom, Vector3 gcom, Quaternion vehicleRotation, ref Vector3 torque);

    public abstract Vector3 GetGlobalPosition(IThreadedGameObject gameObject, Vector3 lcom);

    protected void InitialiseBase(Vector3 force, enumForceType type)
    {
      this.Force = force;
      this.Type = type;
      this.Frame = GameTimer.Instance.FrameCounter;
      this.ExcessTorqueSet = false;
    }

    protected void ScaleForceForType()
    {
      // Force is a property, so it is copied into a local to be passed by ref and then written
      // back.
      Vector3 force = this.Force;
      ForceScaling.Scale(this.Type, ref force);
      this.Force = force;
    }

    public Vector3 ExcessTorque
    {
      get => this._excessTorque;
      set
      {
        this._excessTorque = value;
        this.ExcessTorqueSet = true;
      }
    }
  }
}
