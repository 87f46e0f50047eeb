/*
 * Holds the thrusters being balanced and the running total torque. GetTotalTorque sums the torque
 * of used thrusters plus wing torque. GetThrusterBalanceStorage copies the results into a
 * BalanceSet by index.
 */
using System.Collections.Generic;
using SeltaVel.Common.Controls.Thrusters;
using UnityEngine;

namespace SeltaVel.Constructs.Modules.Main.JetBalancing
{
	public class ThrusterSet
	{
		public List<Thruster> Thrusters { get; private set; } = new List<Thruster>();

		public WingsData Wings = null;

		public void CleanUp()
		{
			// Thrusters is null afterwards, so no further calls are valid.
			Thrusters.Clear();
			Thrusters.TrimExcess();
			Thrusters = null;
		}

		public int ThrusterCount => Thrusters.Count;

		public Vector3 TotalTorque { get; set; }

		public float TotalTorqueMagnitude => TotalTorque.magnitude;

		public void GetTotalTorque()
		{
			// Rebuilt from zero. Unused thrusters are left out, while wing torque is included in
			// what gets balanced.
			TotalTorque = Vector3.zero;
			foreach (var t in Thrusters)
			{
				if (t.UseThisThruster)
					TotalTorque += t.TorqueWithBalance;
			}

			if (Wings != null)
				TotalTorque += Wings.Torque;
		}

		public void ResetBalancesToUnity()
		{
			foreach (var t in Thrusters)
			{
				// Every thruster is reset to 1, including unused ones.
				t.BalanceFactor = 1f;
			}
		}

		public void GetThrusterBalanceStorage(BalanceSet set)
		{
			// Entry i in the set matches Thrusters[i]. Unused thrusters store 0 instead of their
			// factor.
			set.Resize(ThrusterCount);
			for (var i = 0; i < ThrusterCount; i++)
			{
				set.Blocks[i] = Thrusters[i].TheBlockItself;
				if (Thrusters[i].UseThisThruster)
				{
					set.Balances[i] = Thrusters[i].BalanceFactor;
				}
				else
				{
					set.Balances[i] = 0f;
				}
			}

			set.RemainingTorque = TotalTorque;
			set.UpToDate = true;
		}
	}
}
