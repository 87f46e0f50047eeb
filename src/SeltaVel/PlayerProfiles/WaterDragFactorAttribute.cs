namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// The factor on water drag.
	/// </summary>
	public class WaterDragFactorAttribute : GameConfigAttribute
	{
	}
}
