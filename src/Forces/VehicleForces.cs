/*
 * Collects the forces added during a step and sums them into one total force and torque for a
 * Rigidbody. Add appends to _forces under Lock, growing both arrays by 1000 when full.
 * CalculateRequestedForces, under the same lock, releases the previous batch, moves the current
 * batch into LastForces and resets the count, then sums force and torque outside the lock.
 * AddDragForceToCalculation adds limited drag to that total, and the two Apply methods push the
 * results onto the Rigidbody. Once CleanUpOnDestroy sets _cleared, Add and both Apply methods do
 * nothing, and CalculateRequestedForces reports zero.
 */
namespace SeltaVel.Common.Forces
{
  using SeltaVel.Common.Drag;
  using SeltaVel.Core.Help;
  using SeltaVel.Core.Logger;
  using SeltaVel.Core.Timing;
  using SeltaVel.Core.UniverseRepresentation;
  using UnityEngine;

  public class VehicleForces : IVehicleForces, IVehicleForcesRestricted
  {
    /// <summary>
    /// Holds the forces added since the last calculation; only the first _forceCount slots are
    /// meaningful.
    /// </summary>
    private IVehicleForce[] _forces;

    public void CleanUpOnDestroy()
    {
      // The flag is set before taking the lock, so an Add that takes the lock after this finds it
      // and stops adding forces.
      this._cleared = true;
      lock (this.Lock)
      {
        for (int index = 0; index < this._forceCount; ++index)
        {
          this._forces[index].TryRelease();
          this._forces[index] = (IVehicleForce) null;
        }
        this._forces = (IVehicleForce[]) null;
      }
      // The previous batch is released and nulled here as well, because CalculateRequestedForces
      // releases it only when a new batch replaces it.
      for (int index = 0; index < this.LastForceCount; ++index)
      {
        this.LastForces[index].TryRelease();
        this.LastForces[index] = (IVehicleForce) null;
      }
      this.LastForces = (IVehicleForce[]) null;
    }

    /// <summary>
    /// Guards _forces, _forceCount and the move into LastForces. It is public, so outside code can
    /// lock the same object.
    /// </summary>
    public object Lock { get; } = new object();

    private bool _cleared = false;

    public VehicleTotalForceSet CalculatedForce { get; } = new VehicleTotalForceSet();

    public VehicleTotalForceSet ServerProvidedForce { get; set; } = new VehicleTotalForceSet();

    /// <summary>
    /// ApplyRequestedForce uses this instead of the passed totals on a client whose network is
    /// responding.
    /// </summary>
    public VehicleTotalForceSet ClientInterpolatedForce { get; set; } = new VehicleTotalForceSet();

    public Drags DragForce { get; private set; } = new Drags();

    private int _forceCount = 0;

    /// <summary>
    /// Number of valid entries at the start of LastForces, which is the batch summed by the latest
    /// CalculateRequestedForces.
    /// </summary>
    public int LastForceCount { get; private set; } = 0;

    public IVehicleForce[] LastForces { get; private set; }

    private int _capacity = 1000;

    /// <summary>
    /// Both arrays start at the same capacity, and Resize keeps them equal, so every index used in
    /// _forces is also valid in LastForces during the move.
    /// </summary>
    public VehicleForces(int capacity = 1000)
    {
      this._capacity = capacity;
      this._forces = new IVehicleForce[this._capacity];
      this.LastForces = new IVehicleForce[this._capacity];
    }

    public int SeeCapacity() => this._capacity;

    public void Add(IVehicleForce force)
    {
      // Checked without the lock for a cheap exit, then again inside it, because CleanUpOnDestroy
      // may set the flag in between.
      if (this._cleared)
        return;
      // A force with a NaN component is logged and dropped, so it never reaches the sums.
      if (force.Force.HasNan())
      {
        AdvLogger.LogError(string.Format("Force Has a nan in it ({0}) ({1})", (object) force.Type, (object) force.GetType()));
      }
      else
      {
        lock (this.Lock)
        {
          if (this._cleared)
            return;
          // When the array is full, capacity grows by 1000: adding the 1001st force to a default
          // instance makes both arrays 2000 long.
          if (this._forceCount >= this._capacity)
            this.Resize();
          this._forces[this._forceCount++] = force;
        }
      }
    }

    /// <summary>
    /// Both arrays grow and keep the forces already in them.
    /// </summary>
    private void Resize()
    {
      this._capacity += 1000;
      System.Array.Resize(ref this._forces, this._capacity);
      // LastForces is a property, so it is copied into a local to be passed by ref and then
      // assigned back.
      IVehicleForce[] lastForces = this.LastForces;
      System.Array.Resize(ref lastForces, this._capacity);
      this.LastForces = lastForces;
    }

    public void ApplyRequestedForce(Rigidbody R, VehicleTotalForceCopy forces, bool networkIsResponding = true)
    {
      if (this._cleared)
        return;
      // Servers, and clients whose network is not responding, apply the passed totals; responding
      // clients apply ClientInterpolatedForce instead. Force and torque are checked for NaN
      // separately, so a bad torque does not block a good force.
      if (!Core.Net.IsClient || !networkIsResponding)
      {
        if (forces.Force.HasNan())
          AdvLogger.LogError("Force has a NaN on it- will not assign to RB");
        else
          R.AddForce(forces.Force);
        if (forces.Torque.HasNan())
          AdvLogger.LogError("Torque has a NaN on it- will not assign to RB");
        else
          R.AddTorque(forces.Torque);
      }
      else
      {
        if (this.ClientInterpolatedForce.Force.HasNan())
          AdvLogger.LogError("ClientInterpolatedForce has a NaN on it- will not assign to RB");
        else
          R.AddForce(this.ClientInterpolatedForce.Force);
        if (this.ClientInterpolatedForce.Torque.HasNan())
          AdvLogger.LogError("ClientInterpolatedTorque has a NaN on it- will not assign to RB");
        else
          R.AddTorque(this.ClientInterpolatedForce.Torque);
      }
    }

    public void ApplyRequestedForcesDirectly(Rigidbody R, IThreadedGameObject gameObject)
    {
      if (this._cleared)
        return;
      // Applies each force of the last batch at its own world position instead of the summed
      // totals, skipping null slots. R.centerOfMass, which Unity gives in the body's local space,
      // is passed as the local centre of mass.
      foreach (IVehicleForce lastForce in this.LastForces)
      {
        if (lastForce != null)
          R.AddForceAtPosition(lastForce.Force, lastForce.GetGlobalPosition(gameObject, R.centerOfMass));
      }
    }

    public VehicleTotalForceCopy CalculateRequestedForces(
      Vector3 globalCentreOfMass,
      Vector3 localCentreOfMass,
      Quaternion vehicleRotation)
    {
      if (!this._cleared)
      {
        lock (this.Lock)
        {
          // Loops over the larger of the two counts. For example, with 3 new forces and 5 old
          // ones, slots 0–4 release the old forces, slots 0–2 take the new ones, and slots 3–4
          // become null.
          int slotsToUpdate = Mathf.Max(this._forceCount, this.LastForceCount);
          for (int index = 0; index < slotsToUpdate; ++index)
          {
            if (index < this.LastForceCount)
              this.LastForces[index].TryRelease();
            if (index < this._forceCount)
              this.LastForces[index] = this._forces[index];
            else
              this.LastForces[index] = (IVehicleForce) null;
          }
          this.LastForceCount = this._forceCount;
          // With the count back at zero, Add refills _forces from slot 0, while the moved batch
          // now lives in LastForces.
          this._forceCount = 0;
        }
        // The summing runs outside the lock, over the batch just moved into LastForces.
        Vector3 totalForce = Vector3.zero;
        Vector3 torque = Vector3.zero;
        int lastForceCount = this.LastForceCount;
        for (int index = 0; index < lastForceCount; ++index)
        {
          IVehicleForce lastForce = this.LastForces[index];
          totalForce += lastForce.Force;
          // AddTorque takes a ref, so the running torque passes through a local and is written
          // back on each pass.
          Vector3 torque1 = torque;
          lastForce.AddTorque(localCentreOfMass, globalCentreOfMass, vehicleRotation, ref torque1);
          torque = torque1;
        }
        this.CalculatedForce.Force = totalForce;
        this.CalculatedForce.Torque = torque;
      }
      else
      {
        // After clean-up, the totals are set to zero so that callers apply no force.
        this.CalculatedForce.Force = Vector3.zero;
        this.CalculatedForce.Torque = Vector3.zero;
      }
      // Returns a struct copy, so later changes to CalculatedForce do not alter the value the
      // caller received.
      return this.CalculatedForce.MakeReadonlyCopy();
    }

    public VehicleTotalForceCopy AddDragForceToCalculation(
      Drags force,
      Vector3 v,
      float m,
      Vector3 GCOM,
      Vector3 LCOM,
      IThreadedGameObject iSafe)
    {
      if (!this._cleared)
      {
        this.DragForce = force;
        float deltaTimeCache = GameTimer.Instance.DeltaTimeCache;
        // This is the force that would cancel velocity v of mass m in one frame. With v =
        // (10,0,0), m = 2 and dt = 0.02 it is (-1000,0,0), and LimitDrag is given 0.33 of it, here
        // (-330,0,0).
        Vector3 stoppingForce = -(v * m / deltaTimeCache);
        this.DragForce.GlobalDragForces = VehicleDragModule.LimitDrag(this.DragForce.GlobalDragForces, stoppingForce * 0.33f);
        // Drag is added to the total from CalculateRequestedForces, so that method must run first
        // in a step; otherwise its next call overwrites the drag.
        this.CalculatedForce.Force = this.CalculatedForce.Force + this.DragForce.GlobalDragForces;
        // Without iSafe, only the drag force is added, with no drag torque.
        if (iSafe != null)
        {
          // Torque is worked out in local space. Each drag axis acts at its own application point
          // relative to LCOM, and the y and x parts are scaled to a tenth.
          Vector3 Drag = iSafe.SafeGlobalDirectionToLocalDirection(this.DragForce.GlobalDragForces);
          Vector3 zDragOffset = this.DragForce.LocalPositionOfZDragApplication - LCOM;
          Vector3 yDragOffset = this.DragForce.LocalPositionOfYDragApplication - LCOM;
          Vector3 xDragOffset = this.DragForce.LocalPositionOfXDragApplication - LCOM;
          Vector3 LocalTorque = Vector3.zero + Vector3.Cross(zDragOffset, new Vector3(0.0f, 0.0f, Drag.z));
          Vector3 localTorque1 = LocalTorque + Vector3.Cross(yDragOffset, new Vector3(0.0f, Drag.y, 0.0f)) * 0.1f;
          Vector3 localTorque2 = localTorque1 + Vector3.Cross(xDragOffset, new Vector3(Drag.x, 0.0f, 0.0f)) * 0.1f;
          // The local drag torque is turned back into a global direction before it joins the total
          // torque.
          Vector3 globalDragTorque = iSafe.SafeLocalDirectionToGlobalDirection(localTorque2);
          this.CalculatedForce.Torque = this.CalculatedForce.Torque + globalDragTorque;
        }
      }
      return this.CalculatedForce.MakeReadonlyCopy();
    }
  }
}
