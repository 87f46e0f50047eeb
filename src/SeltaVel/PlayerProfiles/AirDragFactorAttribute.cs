namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// The factor on air drag.
	/// </summary>
	public class AirDragFactorAttribute : GameConfigAttribute
	{
	}
}
