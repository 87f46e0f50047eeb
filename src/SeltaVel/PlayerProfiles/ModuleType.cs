namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// The kind of settings a profile module holds.
	/// </summary>
	public enum ModuleType
	{
		Cosmetic
	}
}
