using UnityEngine;

namespace SeltaVel.Core.Maths
{
	public static class QuaternionSafe
	{
		/// <summary>
		/// As Quaternion.Euler: z, then x, then y, in degrees.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) => Quaternion.Euler(x, y, z);
	}
}
