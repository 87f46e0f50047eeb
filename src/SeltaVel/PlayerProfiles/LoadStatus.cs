namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// How a profile module's file was loaded.
	/// </summary>
	public enum LoadStatus
	{
	}
}
