namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// A size in pixels at the standard font size, scaled with the font.
	/// </summary>
	public class PixelSizingScaledToFontSize : ISizing
	{
		public PixelSizingScaledToFontSize(int pixels, Dimension dimension)
		{
			Pixels = pixels;
			Dimension = dimension;
		}

		public int Pixels { get; }

		public Dimension Dimension { get; }
	}
}
