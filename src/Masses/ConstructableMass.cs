/*
 * Combines the masses of the module objects in OtherMasses into one total mass and local centre of
 * mass, then applies the result to a Unity Rigidbody. Initialise must run first: it supplies the
 * rigidbody, the thread-safe object used for coordinate transforms and the mass factor, and
 * CalculateMass returns early without that object. CalculateMass stores a new MassLCOM and queues
 * Reapply on the main thread. Reapply writes the rounded centre and the factor-scaled mass only
 * when they differ noticeably from the rigidbody's current values. CleanUp drops these references
 * and empties the module list.
 */
using System;
using System.Collections.Generic;
using SeltaVel.Core;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Timing;
using SeltaVel.Core.UniverseRepresentation;
using SeltaVel.Core.Units;
using SeltaVel.PlayerProfiles;
using UnityEngine;

namespace SeltaVel.Common.Masses
{
	[Serializable]
	public class ConstructableMass : ITotalMass
	{
		/// <summary>
		/// Moves a stored LCOM towards the current unrounded LCOM at 2 units per second of
		/// dt.DeltaTime, and needs CalculateMass to have set MassLcom first. The first non-zero
		/// reading is copied as-is. Example: stored (0,0,0), current (1,0,0) after that first copy,
		/// DeltaTime 0.1 gives (0.2,0,0).
		/// </summary>
		public UnityEngine.Vector3 GetFilteredUnroundedLcom(ITimer dt)
		{
			var currentLcom = MassLcom.LCOMUnrounded;
			if (!_filteredOnce && currentLcom != Vector3.zero)
			{
				_filteredLcom = currentLcom;
				_filteredOnce = true;
			}
			else
			{
				_filteredLcom = Vector3.MoveTowards(_filteredLcom, currentLcom, dt.DeltaTime * 2f);
			}
			return _filteredLcom;
		}

		/// <summary>
		/// After this, Reapply does nothing because _hasRigidbody is false, and CalculateMass
		/// returns early because _iSafe is null; Initialise restores both.
		/// </summary>
		public void CleanUp()
		{
			_hasRigidbody = false;
			_myRigidbody = null;
			_iSafe = null;
			OtherMasses.Clear();
		}

		/// <summary>
		/// The rigidbody may be null, and _hasRigidbody records that so Reapply can skip it. The
		/// mass-factor attribute is fetched once here, but its Value is read each time mass is
		/// applied.
		/// </summary>
		public void Initialise(Rigidbody rigidbody, IThreadedGameObject threadSafeGameObject)
		{
			_myRigidbody = rigidbody;
			_hasRigidbody = _myRigidbody != null;
			_iSafe = threadSafeGameObject;
			_massModifier = ConfigurableConstantsNow.Instance.FinalConstants.GetAttribute<MassFactorAttribute>();
		}

		private void SetNewMassLCOM(Mass totalMass, UnityEngine.Vector3 lcom)
		{
			MassLcom = new MassLCOM(totalMass, lcom);
		}

		/// <summary>
		/// With no modules the result is 0.001 kg at the origin plus an error log. With one module,
		/// its mass and LCOM are copied unchanged. With more, the result is a mass-weighted average
		/// of each module's LCOM in this object's local space. Example: 2 kg at (1,0,0) and 2 kg at
		/// (3,0,0) give mass 4.001 kg and LCOM 8/4.001 ≈ (1.9995,0,0).
		/// </summary>
		public void CalculateMass()
		{
			if (_iSafe == null)
				return;

			Vector3 lcom = Vector3.zero;
			Mass mass;
			if (OtherMasses.Count == 0)
			{
				mass = new Mass(0.001f, MassUnit.Kilograms);
				AdvLogger.LogError("No mass module objects to calculate with, it should never happen and will lead to ship teleportation!");
			}
			else if (1 == OtherMasses.Count)
			{
				var massLcom = OtherMasses[0].MassLcom;
				mass = massLcom.RawTotalMass;
				lcom = massLcom.LCOMUnrounded;
			}
			else
			{
				mass = new Mass(0.001f, MassUnit.Kilograms);
				foreach (var moduleMass in OtherMasses)
				{
					MassLCOM moduleMassLcom = moduleMass.MassLcom;
					// The module LCOM goes to global space through the module's TransformToGcom,
					// then into this object's local space through _iSafe.
					var moduleLcom = _iSafe.SafeGlobalToLocal(moduleMass.TransformToGcom(moduleMassLcom.LCOMUnrounded));
					Mass rawTotalMass = moduleMassLcom.RawTotalMass;
					// 2250000 is 1500 squared, matching MassLCOM.MAX_LCOM_DIST; such far modules
					// are logged but still summed.
					if (rawTotalMass.Kg > 0.01 && moduleLcom.sqrMagnitude > 2250000f)
					{
						AdvLogger.LogError(string.Format("Suspicious SubConstruct added in 'ConstructableMass.CalculateMass()', SubConstruct lcom {0}, mass={1}", moduleLcom, rawTotalMass.Kg));
					}
					lcom = lcom + moduleLcom * (float)rawTotalMass.Kg;
					mass += rawTotalMass;
				}
				// At 0.01 kg or less the LCOM is reset to the origin instead of being divided by a
				// tiny mass.
				if (mass.Kg > 0.01)
					lcom /= (float)mass.Kg;
				else
					lcom = UnityEngine.Vector3.zero;
			}
			SetNewMassLCOM(mass, lcom);
			if (mass.Kg > 0.01 && lcom.sqrMagnitude > 2250000f)
			{
				AdvLogger.LogError(string.Format("Suspicious lcom in 'ConstructableMass.CalculateMass()' {0}, mass={1}", lcom, mass.Kg));
			}
			// The Rigidbody is written in Reapply, which is queued on the main thread rather than
			// run here.
			GameEvents.Callbacks.DispatchToMainThread(Reapply);
		}

		public void Reapply()
		{
			if (_hasRigidbody)
			{
				if (!Constants.Get.IsUnitTesting)
				{
					ReapplyInternal();
				}
			}
		}

		/// <summary>
		/// Returns with an error if the mass or LCOM has NaN, so no NaN reaches the rigidbody. The
		/// threshold is about 0.01 on the squared centre shift, and because LCOMRounded sits on a
		/// half-unit grid, any real change is at least 0.25. Mass at or below 0.01 kg is never
		/// written, so the old mass stays.
		/// </summary>
		private void ReapplyInternal()
		{
			MassLCOM massLcom = MassLcom;
			Mass mass = massLcom.RawTotalMass * (double)_massModifier.Value;
			Vector3 lcomrounded = massLcom.LCOMRounded;
			if (double.IsNaN(mass.UnitySimulationMass))
			{
				AdvLogger.LogError("Total mass has a NaN,returning");
				return;
			}
			if (lcomrounded.HasNan())
			{
				AdvLogger.LogError("Total mass LCOM has a NaN,returning");
				return;
			}
			float lcomShiftSqr = (_myRigidbody.centerOfMass - lcomrounded).sqrMagnitude;
			float massDifference = Mathf.Abs(_myRigidbody.mass - (float)mass.UnitySimulationMass);
			if (lcomShiftSqr > 0.0099999997764825821)
			{
				_myRigidbody.centerOfMass = lcomrounded;
			}
			if (massDifference > 0.0099999997764825821)
			{
				if (mass.Kg > 0.01)
				{
					_myRigidbody.mass = (float)mass.UnitySimulationMass;
				}
			}
		}

		/// <summary>
		/// Both use the half-unit rounded centre, and GCOM needs _iSafe from Initialise. TotalMass
		/// applies the same factor as ReapplyInternal.
		/// </summary>
		public UnityEngine.Vector3 LCOM => MassLcom.LCOMRounded;
		public UnityEngine.Vector3 GCOM => _iSafe.SafeLocalToGlobal(MassLcom.LCOMRounded);

		public SeltaVel.Core.Units.Mass TotalMass => MassLcom.RawTotalMass * (double)_massModifier.Value;

		private Vector3 _filteredLcom;

		private bool _filteredOnce = false;

		private IThreadedGameObject _iSafe;

		private Rigidbody _myRigidbody;

		private bool _hasRigidbody;

		private GameConfigAttribute _massModifier;

		/// <summary>
		/// CalculateMass reads this list and CleanUp empties it.
		/// </summary>
		public List<IModuleMass> OtherMasses { get; private set; } = new List<IModuleMass>();

		public MassLCOM MassLcom { get; private set; }
	}
}
