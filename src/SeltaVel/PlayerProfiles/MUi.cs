namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// The player's interface settings.
	/// </summary>
	public class MUi
	{
		public HighlightOption WarningHighlights { get; set; } = HighlightOption.Always;
	}
}
