using System;

namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// One setting of the game's configuration, as a factor; 1 leaves the game as designed.
	/// </summary>
	public abstract class GameConfigAttribute : Attribute
	{
		public float Value { get; set; } = 1f;
	}
}
