namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// The factor on propulsion force.
	/// </summary>
	public class PropulsionForceFactorAttribute : GameConfigAttribute
	{
	}
}
