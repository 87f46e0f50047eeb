namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// The factor on buoyancy.
	/// </summary>
	public class BuoyancyFactorAttribute : GameConfigAttribute
	{
	}
}
