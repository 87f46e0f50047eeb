namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// A size as a fraction of the space available.
	/// </summary>
	public class FractionalSizing : ISizing
	{
		public FractionalSizing(float fraction)
		{
			Fraction = fraction;
		}

		public float Fraction { get; }
	}
}
