using UnityEngine;

namespace SeltaVel.Ui.Tips
{
	/// <summary>
	/// A bar filled to a fraction, with text written on it.
	/// </summary>
	public class ProTipSegment_BarWithTextOnIt
	{
		public ProTipSegment_BarWithTextOnIt(int width, string text, float fraction)
		{
			Width = width;
			Text = text;
			Fraction = fraction;
		}

		public int Width { get; }

		public string Text { get; }

		public float Fraction { get; }

		/// <summary>
		/// The text is formatted with the fraction as a whole percentage: 0.5 gives 50.
		/// </summary>
		public static ProTipSegment_BarWithTextOnIt FormatToPercent(int width, string format, float fraction)
		{
			return new ProTipSegment_BarWithTextOnIt(width, string.Format(format, Mathf.RoundToInt(fraction * 100f)), fraction);
		}
	}
}
