/*
 * Immutable snapshot of a total mass and its local centre of mass, kept both raw and snapped to
 * half units. Construction logs an error when more than 0.01 kg sits over 1500 units out.
 */
using SeltaVel.Core.Logger;
using SeltaVel.Core.Units;
using UnityEngine;

namespace SeltaVel.Common.Masses
{
	public class MassLCOM
	{
		public MassLCOM(Mass totalMass, UnityEngine.Vector3 lcom)
		{
			if (totalMass.Kg > 0.01 && lcom.sqrMagnitude > 2250000f)
			{
				AdvLogger.LogError(string.Format("Suspicious lcom {0}, mass={1}", lcom, totalMass.Kg));
			}
			RawTotalMass = totalMass;
			LCOMUnrounded = lcom;
			// Each component is rounded to the nearest 0.5: for example, 1.3 becomes 1.5 and 1.2
			// becomes 1.0.
			LCOMRounded = new Vector3(Mathf.Round(lcom.x * 2f) / 2f, Mathf.Round(lcom.y * 2f) / 2f, Mathf.Round(lcom.z * 2f) / 2f);
		}

		public override string ToString()
		{
			return LCOMRounded.ToString() + " | " + RawTotalMass.ToString();
		}

		public const float MAX_LCOM_DIST = 1500f;

		public readonly Mass RawTotalMass;

		public readonly UnityEngine.Vector3 LCOMRounded;

		public readonly UnityEngine.Vector3 LCOMUnrounded;

		public const double EPSILON = 0.01;
	}
}
