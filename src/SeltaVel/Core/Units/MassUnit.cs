namespace SeltaVel.Core.Units
{
	/// <summary>
	/// The unit a mass is given in.
	/// </summary>
	public enum MassUnit
	{
		Kilograms
	}
}
