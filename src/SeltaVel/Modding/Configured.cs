namespace SeltaVel.Modding
{
	/// <summary>
	/// The game's loaded configuration.
	/// </summary>
	public class Configured
	{
		public static Configured i { get; } = new Configured();

		public ItemGroups ItemGroups { get; } = new ItemGroups();

		public Materials Materials { get; } = new Materials();
	}
}
