/*
 * Balances torque greedily across a thruster set. Balance refreshes each thruster's thrust and
 * position from its block, picks the thrusters that take part and seeds their factors from
 * onOffDirectionFn. It then shifts their positions and sums the torque. After that it repeatedly
 * lowers the factor of the one thruster that best counters the target torque. The resulting
 * factors stay in the Thruster objects for the caller to read.
 */
using SeltaVel.Common.Controls;
using SeltaVel.Common.Controls.Thrusters;
using UnityEngine;

namespace SeltaVel.Constructs.Modules.Main.JetBalancing
{
	public class ThrustBalance
	{
		public delegate bool SelectionFunction(IPropulsionModule B);

		public delegate float OnOffBasedOnDirectionFunction(Vector3 thrust);

		public delegate Vector3 TorqueModifierFunction(Vector3 v);

		public static void Balance(ThrusterSet S, OnOffBasedOnDirectionFunction onOffDirectionFn,
			TorqueModifierFunction fn, SelectionFunction selectionFn)
		{
			UpdateThrusters(S);
			SelectWhichThrustersToUse(S, selectionFn);
			TurnOffSomeThrustersInitially(S, onOffDirectionFn);
			BoundProblem(S);
			S.GetTotalTorque();
			// At most twice the thruster count passes, each adjusting one thruster. The loop stops
			// early once the remaining torque is below 0.1.
			for (var i = 0; i < S.ThrusterCount * 2; i++)
			{
				BalanceTorque(S, fn);
				if (S.TotalTorqueMagnitude < 0.1f)
				{
					break;
				}
			}
		}

		private static void UpdateThrusters(ThrusterSet S)
		{
			foreach (var t in S.Thrusters)
			{
				// A fresh Thruster is built only to copy its thrust and position.
				var thruster = t.TheBlockItself.ToThruster();
				t.Thrust = thruster.Thrust;
				t.PositionActual = thruster.PositionActual;
			}
		}

		public static void SelectWhichThrustersToUse(ThrusterSet S, SelectionFunction fn)
		{
			foreach (var t in S.Thrusters)
			{
				t.UseThisThruster = fn(t.TheBlockItself);
			}
		}

		private static void TurnOffSomeThrustersInitially(ThrusterSet S, OnOffBasedOnDirectionFunction fn)
		{
			foreach (var thruster in S.Thrusters)
			{
				if (thruster.UseThisThruster)
				{
					// Only used thrusters are seeded. Others keep their earlier factor.
					thruster.BalanceFactor = fn(thruster.Thrust);
				}
			}
		}

		private static void BoundProblem(ThrusterSet S)
		{
			// A bounding box of the used thrusters' positions. The seeds of ±1000 are overwritten
			// by any used thruster.
			var minX = 1000f;
			var maxX = -1000f;
			var minY = 1000f;
			var maxY = -1000f;
			var minZ = 1000f;
			var maxZ = -1000f;
			foreach (var thruster in S.Thrusters)
			{
				if (thruster.UseThisThruster)
				{
					minX = Mathf.Min(minX, thruster.PositionActual.x);
					maxX = Mathf.Max(maxX, thruster.PositionActual.x);
					minY = Mathf.Min(minY, thruster.PositionActual.y);
					maxY = Mathf.Max(maxY, thruster.PositionActual.y);
					minZ = Mathf.Min(minZ, thruster.PositionActual.z);
					maxZ = Mathf.Max(maxZ, thruster.PositionActual.z);
				}
			}

			foreach (var thruster in S.Thrusters)
			{
				if (thruster.UseThisThruster)
				{
					// When every used thruster lies on one side of an axis, PositionUsed is
					// shifted by the nearest bound. For example, x positions 3 and 7 give minX 3
					// and shifts of -3.
					if (minX > 0f)
					{
						thruster.PositionUsed -= new Vector3(minX, 0f, 0f);
					}

					if (maxX < 0f)
					{
						thruster.PositionUsed -= new Vector3(maxX, 0f, 0f);
					}

					if (minY > 0f)
					{
						thruster.PositionUsed -= new Vector3(0f, minY, 0f);
					}

					if (maxY < 0f)
					{
						thruster.PositionUsed -= new Vector3(0f, maxY, 0f);
					}

					if (minZ > 0f)
					{
						thruster.PositionUsed -= new Vector3(0f, 0f, minZ);
					}

					if (maxZ < 0f)
					{
						thruster.PositionUsed -= new Vector3(0f, 0f, maxZ);
					}
				}
			}
		}

		private static void BalanceTorque(ThrusterSet S, TorqueModifierFunction fn)
		{
			// fn maps the current total torque to the torque this pass tries to cancel.
			var torqueObjective = fn(S.TotalTorque);
			Thruster thruster = null;
			var bestContribution = 0f;
			float torqueContribution = 0f;
			foreach (var t in S.Thrusters)
			{
				if (!t.UseThisThruster)
				{
					continue;
				}

				torqueContribution = t.GetContributionToThisTorque(torqueObjective);
				// Only a strictly positive contribution can be chosen. If no thruster has one, the
				// pass changes nothing.
				if (!(torqueContribution > bestContribution))
				{
					continue;
				}

				bestContribution = torqueContribution;
				thruster = t;
			}

			if (thruster == null)
			{
				return;
			}

			var torqueWithBalance = thruster.TorqueWithBalance;
			var objectiveMagnitude = torqueObjective.magnitude;
			var thrusterMagnitude = torqueWithBalance.magnitude;
			var objectiveDirection = torqueObjective / Mathf.Max(1E-05f, objectiveMagnitude);
			var thrusterDirection = torqueWithBalance / Mathf.Max(1E-05f, thrusterMagnitude);
			var alignment = Vector3.Dot(thrusterDirection, objectiveDirection);
			// The fraction of the chosen thruster's torque to remove: target magnitude × alignment
			// ÷ thruster torque. For example, a target of 10 aligned with a thruster torque of 40
			// gives 0.25, so the factor goes from 1 to 0.75.
			var reduction = objectiveMagnitude * alignment / thrusterMagnitude;
			thruster.BalanceFactor -= reduction;
			var torqueWithBalance2 = thruster.TorqueWithBalance;
			// The total is updated by swapping the thruster's old torque for its new one rather
			// than summing again.
			S.TotalTorque = S.TotalTorque - torqueWithBalance + torqueWithBalance2;
		}
	}
}
