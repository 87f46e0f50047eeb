using System;

namespace SeltaVel.Core.Help
{
	/// <summary>
	/// Rounds to a number of decimal places, halves away from zero.
	/// </summary>
	public static class Rounding
	{
		public static float R0(float value) => (float)Math.Round(value, 0, MidpointRounding.AwayFromZero);

		public static float R1(float value) => (float)Math.Round(value, 1, MidpointRounding.AwayFromZero);

		public static float R2(float value) => (float)Math.Round(value, 2, MidpointRounding.AwayFromZero);

		public static double R(this double value, int decimalPlaces) => Math.Round(value, decimalPlaces, MidpointRounding.AwayFromZero);

		/// <summary>
		/// The nearest whole number, halves away from zero.
		/// </summary>
		public static int DoubleToInt(this double value) => (int)Math.Round(value, MidpointRounding.AwayFromZero);
	}
}
