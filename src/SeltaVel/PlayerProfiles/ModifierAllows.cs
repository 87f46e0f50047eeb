namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// Which modifier keys may be held along with a key; the default allows none.
	/// </summary>
	public struct ModifierAllows
	{
	}
}
