namespace SeltaVel.Core.Enumerations
{
	/// <summary>
	/// The set of keys the player steers with.
	/// </summary>
	public enum ControlSetChoice
	{
		InFlightAirShip,
		InFlightBoat,
		InFlightFortress,
		InFlightSpaceship,
		InFlightSubmarine,
		Jump
	}
}
