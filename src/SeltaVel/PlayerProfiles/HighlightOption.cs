namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// When warnings and issues are highlighted on blocks.
	/// </summary>
	public enum HighlightOption
	{
		Never,
		Building,
		Always
	}
}
