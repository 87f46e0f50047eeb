namespace SeltaVel.Core.Units
{
	/// <summary>
	/// Kg and Kilograms are two names for the same unit.
	/// </summary>
	public enum MassUnit
	{
		Kilograms,
		Kg = Kilograms
	}
}
