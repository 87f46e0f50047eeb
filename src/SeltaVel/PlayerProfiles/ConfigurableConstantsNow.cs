namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// The game settings in force now.
	/// </summary>
	public class ConfigurableConstantsNow
	{
		public static ConfigurableConstantsNow Instance { get; } = new ConfigurableConstantsNow();

		public ConfigurableConstants FinalConstants { get; } = new ConfigurableConstants();
	}
}
