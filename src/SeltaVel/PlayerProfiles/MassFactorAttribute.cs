namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// The factor on mass.
	/// </summary>
	public class MassFactorAttribute : GameConfigAttribute
	{
	}
}
