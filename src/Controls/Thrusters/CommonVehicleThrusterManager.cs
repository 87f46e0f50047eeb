/*
 * Keeps the list of propulsion modules fitted to a vehicle and per-type counters, and owns twelve
 * direction-specific BalanceSet objects that all share one ThrusterSet. AddPropulsion and
 * RemovePropulsion update the list and counters, and raise a dirty flag when a module that allows
 * thrust balancing changes. A subclass calls UpdateThrusterSet, which rebuilds the shared thruster
 * list and wing data from that flag and marks every balance set out of date. SoundEffects feeds
 * noise totals and noise-weighted centroids to the jet and propeller sound sources. CleanUp in the
 * internal phase nulls all of this, so the manager is unusable afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SeltaVel.Common.Modules;
using SeltaVel.Constructs.Modules.Main.JetBalancing;
using static SeltaVel.Constructs.Modules.Main.JetBalancing.ThrustBalance;
using SeltaVel.Effects.SpecialSounds;
using SeltaVel.Modding;
using UnityEngine;
using SeltaVel.Core.Timing;

namespace SeltaVel.Common.Controls.Thrusters
{
  public abstract class CommonVehicleThrusterManager<TConstruct, TBlock, TBlockPart> : AbstractMainConstructModule<TConstruct, TBlock, TBlockPart>, IJetBalancing, IJetBalancingRestricted, IRestrictedModuleInterface, IFullModuleInterface
  {
    /// <summary>
    /// Supplies lift data to UpdateThrusterSet, which stores it as the shared thruster set's Wings.
    /// </summary>
    protected abstract void GetWingForce(out Vector3 liftPointRelativeToCom, out Vector3 liftForce);

    public List<IPropulsionModule> Modules { get; private set; } = new List<IPropulsionModule>();

    public BalanceSet BalancedRollLeft { get; private set; }

    public BalanceSet BalancedRollRight { get; private set; }

    public BalanceSet BalancedForwards { get; private set; }

    public BalanceSet BalancedBackwards { get; private set; }

    public BalanceSet BalancedSideStepLeft { get; private set; }

    public BalanceSet BalancedSideStepRight { get; private set; }

    public BalanceSet BalancedUpwards { get; private set; }

    public BalanceSet BalancedDownwards { get; private set; }

    public BalanceSet BalancedNoseUp { get; private set; }

    public BalanceSet BalancedNoseDown { get; private set; }

    public BalanceSet BalancedYawLeft { get; private set; }

    public BalanceSet BalancedYawRight { get; private set; }

    public ThrusterSet FullThrusterSet { get; private set; } = new ThrusterSet();

    public int WaterThrusters { get; private set; }

    public int AirThrusters { get; private set; }

    public int SpaceThrusters { get; private set; }

    public int AirAndSpaceThrusters => AirThrusters + SpaceThrusters;

    public int SelfPoweredPropulsion { get; private set; }

    /// <summary>
    /// Raised only for modules with AllowBalancingOfThrust, and cleared by UpdateThrusterSet once
    /// the thruster set is rebuilt.
    /// </summary>
    public bool PropulsionHasChanged { get; private set; } = false;

    protected CommonVehicleThrusterManager(TConstruct construct)
      : base(construct)
    {
      // The roll sets include a thrust direction when its forward component is nearly zero: v =
      // (0, 1, 0) gives a dot of 0 and returns 1, while (0, 0.5, 0.866) gives 0.866 and returns 0.
      // The torque's z is replaced by ±100. Left and right write opposite signs into the same
      // RollScale.
      BalancedRollLeft = new BalanceSet(FullThrusterSet)
      {
        OnOffDirectionFn = v => Mathf.Abs(Vector3.Dot(Vector3.forward, v)) < 0.01f ? 1 : 0,
        TorqueModifierFn = v => new Vector3(v.x, v.y, -100f),
        SelectionFn = b => true,
        ApplyBalanceFn = (p, f) => p.RollScale.Us = -f
      };
      BalancedRollRight = new BalanceSet(FullThrusterSet)
      {
        OnOffDirectionFn = v => Mathf.Abs(Vector3.Dot(Vector3.forward, v)) < 0.01f ? 1 : 0,
        TorqueModifierFn = v => new Vector3(v.x, v.y, 100f),
        SelectionFn = b => true,
        ApplyBalanceFn = (p, f) => p.RollScale.Us = f
      };
      // Each translation set includes a direction whose component along its axis exceeds 0.01, and
      // passes torque through unchanged. Opposite pairs such as forwards and backwards write f and
      // -f into the same scale property.
      BalancedForwards = new BalanceSet(FullThrusterSet)
      {
        OnOffDirectionFn = v => Vector3.Dot(Vector3.forward, v) > 0.01 ? 1 : 0,
        TorqueModifierFn = v => v,
        SelectionFn = b => true,
        ApplyBalanceFn = (p, f) => p.ForwardScale.Us = f
      };
      BalancedBackwards = new BalanceSet(FullThrusterSet)
      {
        OnOffDirectionFn = v => Vector3.Dot(Vector3.back, v) > 0.01 ? 1 : 0,
        TorqueModifierFn = v => v,
        SelectionFn = b => true,
        ApplyBalanceFn = (p, f) => p.ForwardScale.Us = -f
      };
      BalancedSideStepLeft = new BalanceSet(FullThrusterSet)
      {
        OnOffDirectionFn = v => Vector3.Dot(Vector3.left, v) > 0.01 ? 1 : 0,
        TorqueModifierFn = v => v,
        SelectionFn = b => true,
        ApplyBalanceFn = (p, f) => p.RightScale.Us = -f
      };
      BalancedSideStepRight = new BalanceSet(FullThrusterSet)
      {
        OnOffDirectionFn = v => Vector3.Dot(Vector3.right, v) > 0.01 ? 1 : 0,
        TorqueModifierFn = v => v,
        SelectionFn = b => true,
        ApplyBalanceFn = (p, f) => p.RightScale.Us = f
      };
      BalancedUpwards = new BalanceSet(FullThrusterSet)
      {
        OnOffDirectionFn = v => Vector3.Dot(Vector3.up, v) > 0.01 ? 1 : 0,
        TorqueModifierFn = v => v,
        SelectionFn = b => true,
        ApplyBalanceFn = (p, f) => p.UpScale.Us = f
      };
      BalancedDownwards = new BalanceSet(FullThrusterSet)
      {
        OnOffDirectionFn = v => Vector3.Dot(Vector3.down, v) > 0.01 ? 1 : 0,
        TorqueModifierFn = v => v,
        SelectionFn = b => true,
        ApplyBalanceFn = (p, f) => p.UpScale.Us = -f
      };
      // Pitch mirrors roll, but tests perpendicularity to the right axis and overrides the x
      // torque component instead.
      BalancedNoseUp = new BalanceSet(FullThrusterSet)
      {
        OnOffDirectionFn = v => Mathf.Abs(Vector3.Dot(Vector3.right, v)) < 0.01f ? 1 : 0,
        TorqueModifierFn = v => new Vector3(100f, v.y, v.z),
        SelectionFn = b => true,
        ApplyBalanceFn = (p, f) => p.PitchScale.Us = f
      };
      BalancedNoseDown = new BalanceSet(FullThrusterSet)
      {
        OnOffDirectionFn = v => Mathf.Abs(Vector3.Dot(Vector3.right, v)) < 0.01f ? 1 : 0,
        TorqueModifierFn = v => new Vector3(-100f, v.y, v.z),
        SelectionFn = b => true,
        ApplyBalanceFn = (p, f) => p.PitchScale.Us = -f
      };
      // Yaw tests perpendicularity to the up axis and overrides the y torque component. Left
      // stores +100 with a negated scale, and right stores -100 with a positive scale.
      BalancedYawLeft = new BalanceSet(FullThrusterSet)
      {
        OnOffDirectionFn = v => Mathf.Abs(Vector3.Dot(Vector3.up, v)) < 0.01f ? 1 : 0,
        TorqueModifierFn = v => new Vector3(v.x, 100f, v.z),
        SelectionFn = b => true,
        ApplyBalanceFn = (p, f) => p.YawScale.Us = -f
      };
      BalancedYawRight = new BalanceSet(FullThrusterSet)
      {
        OnOffDirectionFn = v => Mathf.Abs(Vector3.Dot(Vector3.up, v)) < 0.01f ? 1 : 0,
        TorqueModifierFn = v => new Vector3(v.x, -100f, v.z),
        SelectionFn = b => true,
        ApplyBalanceFn = (p, f) => p.YawScale.Us = f
      };
    }

    protected override void CleanUp(CleanUpPhase phase)
    {
      // Every other cleanup phase is ignored. After this phase Modules and every set are null, so
      // any later call that touches them throws NullReferenceException.
      if (phase != CleanUpPhase.Internal) return;
      FullThrusterSet.CleanUp();
      BalancedRollLeft.CleanUp();
      BalancedRollRight.CleanUp();
      BalancedForwards.CleanUp();
      BalancedBackwards.CleanUp();
      BalancedSideStepLeft.CleanUp();
      BalancedSideStepRight.CleanUp();
      BalancedUpwards.CleanUp();
      BalancedDownwards.CleanUp();
      BalancedNoseDown.CleanUp();
      BalancedNoseUp.CleanUp();
      BalancedYawLeft.CleanUp();
      BalancedYawRight.CleanUp();
      FullThrusterSet = null;
      BalancedRollLeft = null;
      BalancedRollRight = null;
      BalancedForwards = null;
      BalancedBackwards = null;
      BalancedSideStepLeft = null;
      BalancedSideStepRight = null;
      BalancedUpwards = null;
      BalancedDownwards = null;
      BalancedNoseDown = null;
      BalancedNoseUp = null;
      BalancedYawLeft = null;
      BalancedYawRight = null;
      Modules.Clear();
      Modules.TrimExcess();
      Modules = null;
    }

    /// <summary>
    /// Sums NominalMaxForce / 100 over all modules. For example, forces of 500 and 1500 give 5 + 15
    /// = 20, and an empty list gives 0.
    /// </summary>
    public float GetPropulsionScore()
    {
      var score = 0.0f;
      for (var index = 0; index < Modules.Count; ++index)
        score += Modules[index].NominalMaxForce / 100f;
      return score;
    }

    public void AddPropulsion(IPropulsionModule B)
    {
      // Duplicate adds return early, so the type counters and the self-powered count are never
      // incremented twice for one module.
      if (Modules.Contains(B))
        return;
      Modules.Add(B);
      // Modules that don't allow balancing are still counted, but they don't dirty the thruster
      // set, because UpdateThrusterSet leaves them out anyway.
      if (B.AllowBalancingOfThrust)
        PropulsionHasChanged = true;
      ChangeCounter(B.Type, 1);
      if (!B.NeedsPower)
        ++SelfPoweredPropulsion;
    }

    public void RemovePropulsion(IPropulsionModule B)
    {
      // Removing a module that isn't in the list does nothing, which keeps the counters matched to
      // the list.
      if (!Modules.Contains(B))
        return;
      Modules.Remove(B);
      if (B.AllowBalancingOfThrust)
        PropulsionHasChanged = true;
      ChangeCounter(B.Type, -1);
      if (!B.NeedsPower)
        --SelfPoweredPropulsion;
    }

    /// <summary>
    /// Only Air and Water modules contribute noise. Any other type is skipped entirely.
    /// </summary>
    public void SoundEffects(Vector3 vehicleVelocity, float enginePowerFraction)
    {
      var airNoise = 0.0f;
      var waterNoise = 0.0f;
      var airThrusterCount = 0.0f;
      var waterThrusterCount = 0.0f;
      for (var index = 0; index < Modules.Count; ++index)
      {
        var module = Modules[index];
        if (module.Type == PropulsionBlockType.Water)
        {
          waterNoise += module.GetValueForNoiseLevel(enginePowerFraction);
          waterThrusterCount += 1f;
        }
        if (module.Type == PropulsionBlockType.Air)
        {
          airNoise += module.GetValueForNoiseLevel(enginePowerFraction);
          airThrusterCount += 1f;
        }
      }
      if (airNoise > 0.0)
      {
        var pos = Centroid(Modules, t =>
        {
          return t.Type == PropulsionBlockType.Air;
        }, t =>
        {
          return t.GetValueForNoiseLevel(enginePowerFraction);
        });
        // Passes the total air noise and twice the average per air module. For example, noise
        // values of 3 and 5 give a total of 8 and an average of 4, so 8 and 8 are passed. The
        // division is safe because airNoise above zero means at least one air module was counted.
        if (JetSound.me.NoiseHere(pos, airNoise * 1f, airNoise / airThrusterCount * 2f))
          JetSound.me.VelocityOfSource = vehicleVelocity;
      }
      // Water noise gets the opposite scaling: twice the total and the plain average.
      if (waterNoise <= 0.0)
        return;
      var waterPos = Centroid(Modules, t =>
      {
        return t.Type == PropulsionBlockType.Water;
      }, t =>
      {
        return t.GetValueForNoiseLevel(enginePowerFraction);
      });
      // Source velocity is updated only when NoiseHere returns true.
      if (!PropSound.me.NoiseHere(waterPos, waterNoise * 2f, waterNoise / waterThrusterCount)) return;
      PropSound.me.VelocityOfSource = vehicleVelocity;
    }

    /// <summary>
    /// Computes a weighted average of GameWorldPosition over the selected modules. For example, a
    /// module at x = 0 with weight 1 and one at x = 10 with weight 3 give 30 / 4 = 7.5. When
    /// nothing is selected the result is Vector3.zero.
    /// </summary>
    public Vector3 Centroid(List<IPropulsionModule> list, Func<IPropulsionModule, bool> fnSelect, Func<IPropulsionModule, float> fnWeight)
    {
      var centroid = Vector3.zero;
      var totalWeight = 0.0f;
      foreach (var iPropulsionModule in list)
      {
        if (fnSelect(iPropulsionModule))
        {
          var weight = fnWeight(iPropulsionModule);
          centroid += iPropulsionModule.User.GameWorldPosition * weight;
          totalWeight += weight;
        }
      }
      if (totalWeight > 0.0)
        centroid /= totalWeight;
      return centroid;
    }

    /// <summary>
    /// Each counter is clamped at zero, so a stray decrement can't push it negative. Types other
    /// than Water, Air and Space leave every counter unchanged.
    /// </summary>
    private void ChangeCounter(PropulsionBlockType type, int change)
    {
      if (type == PropulsionBlockType.Water)
      {
        WaterThrusters += change;
        WaterThrusters = Mathf.Max(0, WaterThrusters);
      }
      else
      {
        if (type == PropulsionBlockType.Air)
        {
          AirThrusters += change;
          AirThrusters = Mathf.Max(0, AirThrusters);
        }
        if (type != PropulsionBlockType.Space) return;
        SpaceThrusters += change;
        SpaceThrusters = Mathf.Max(0, SpaceThrusters);
      }
    }

    /// <summary>
    /// Calls after the first one do nothing until another balancing module is added or removed.
    /// </summary>
    protected void UpdateThrusterSet(ISectorTimeStep dt)
    {
      if (!PropulsionHasChanged) return;
      PropulsionHasChanged = false;
      // The list is cleared before rebuilding, so removed modules drop out. Only
      // balancing-eligible modules are converted with ToThruster.
      FullThrusterSet.Thrusters.Clear();
      foreach (var iPropulsionModule in Modules)
      {
        if (iPropulsionModule.AllowBalancingOfThrust)
          FullThrusterSet.Thrusters.Add(iPropulsionModule.ToThruster());
      }
      // Wing force is re-read here, so lift data is refreshed only when propulsion changes, not on
      // every step.
      GetWingForce(out var liftPointRelativeToCom, out var liftForce);
      FullThrusterSet.Wings = new WingsData(liftPointRelativeToCom, liftForce);
      // All twelve sets are flagged stale because each one reads from the rebuilt FullThrusterSet.
      BalancedRollLeft.UpToDate = false;
      BalancedRollRight.UpToDate = false;
      BalancedForwards.UpToDate = false;
      BalancedBackwards.UpToDate = false;
      BalancedSideStepLeft.UpToDate = false;
      BalancedSideStepRight.UpToDate = false;
      BalancedUpwards.UpToDate = false;
      BalancedDownwards.UpToDate = false;
      BalancedNoseDown.UpToDate = false;
      BalancedNoseUp.UpToDate = false;
      BalancedYawLeft.UpToDate = false;
      BalancedYawRight.UpToDate = false;
    }

    /// <summary>
    /// Uses a linear scan over Modules. A non-zero counter property gives the same answer for
    /// Water, Air and Space.
    /// </summary>
    public bool IsTherePropulsionOfThisType(PropulsionBlockType type)
    {
      foreach (var iPropulsionModule in Modules)
      {
        if (iPropulsionModule.Type == type) return true;
      }
      return false;
    }
  }
}
