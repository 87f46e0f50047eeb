namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// A size in pixels along one dimension.
	/// </summary>
	public class PixelSizing : ISizing
	{
		public PixelSizing(float pixels, Dimension dimension = Dimension.Width)
		{
			Pixels = pixels;
			Dimension = dimension;
		}

		public float Pixels { get; }

		public Dimension Dimension { get; }
	}
}
