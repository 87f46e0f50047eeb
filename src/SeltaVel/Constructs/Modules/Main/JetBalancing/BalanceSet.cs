/*
 * Caches and applies the balance factors for one set of thrusters. A recalculation resets every
 * factor to 1 and runs ThrustBalance.Balance with this set's three functions.
 * ThrusterSet.GetThrusterBalanceStorage then copies each thruster's block, factor and the leftover
 * torque back here. Each call, recalculated or not, passes every stored block and its factor to
 * ApplyBalanceFn.
 */
using System;
using SeltaVel.Common.Controls;
using SeltaVel.Core.Help;
using UnityEngine;

namespace SeltaVel.Constructs.Modules.Main.JetBalancing
{
	public class BalanceSet
	{
		private ThrusterSet _thrusterSet;

		public Vector3 RemainingTorque { get; set; }

		public int Count => Balances.Length;

		public float[] Balances { get; private set; } = Array.Empty<float>();

		public IPropulsionModule[] Blocks { get; private set; } = Array.Empty<IPropulsionModule>();

		public bool TurnedOn { get; set; } = false;

		public bool UpToDate { get; set; }

		public ThrustBalance.OnOffBasedOnDirectionFunction OnOffDirectionFn { get; set; }

		public ThrustBalance.TorqueModifierFunction TorqueModifierFn { get; set; }

		public ThrustBalance.SelectionFunction SelectionFn { get; set; }

		public Action<IPropulsionModule, float> ApplyBalanceFn { get; set; }

		public BalanceSet(ThrusterSet set)
		{
			_thrusterSet = set;
		}

		public void CleanUp()
		{
			// Blocks and Balances become null, so this must be the last call on the set.
			_thrusterSet = null;
			SelectionFn = null;
			TorqueModifierFn = null;
			OnOffDirectionFn = null;
			Blocks = null;
			Balances = null;
		}

		public string RemainingTorqueString => RemainingTorque.Vector3ToCoordsString();

		public void Resize(int thrusterCount)
		{
			// Old values are dropped. GetThrusterBalanceStorage fills the new arrays by thruster
			// index.
			Balances = new float[thrusterCount];
			Blocks = new IPropulsionModule[thrusterCount];
		}

		public void RecalculateIfNecessaryAndApply(bool forceRecalc = false)
		{
			// Recalculation happens only when the set is stale or forceRecalc is true.
			if (!UpToDate || forceRecalc)
			{
				_thrusterSet.ResetBalancesToUnity();
				ThrustBalance.Balance(_thrusterSet, OnOffDirectionFn, TorqueModifierFn, SelectionFn);
				_thrusterSet.GetThrusterBalanceStorage(this);
				UpToDate = true;
			}

			for (var i = 0; i < Count; i++)
			{
				// Null blocks are skipped. Unused thrusters are still applied, with a factor of 0.
				if (Blocks[i] != null)
				{
					ApplyBalanceFn(Blocks[i], Balances[i]);
				}
			}
		}
	}
}
