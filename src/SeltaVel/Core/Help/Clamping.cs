using System;

namespace SeltaVel.Core.Help
{
	public static class Clamping
	{
		public static float Clamp(this float value, float min, float max)
		{
			if (value < min)
			{
				return min;
			}
			return value > max ? max : value;
		}

		public static float Clamp01(float value) => Clamp(value, 0f, 1f);

		/// <summary>
		/// Holds the value within min..max, unless the mode is None.
		/// </summary>
		public static float ClampThis(this float value, ClampMode mode, float min, float max) => mode == ClampMode.None ? value : Clamp(value, min, max);

		/// <summary>
		/// Whichever of the two is further from zero; a tie keeps the first.
		/// </summary>
		public static float FurthestFromZero(this float value, float other) => Math.Abs(other) > Math.Abs(value) ? other : value;
	}
}
