namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// When a key counts: StayHold while it is held.
	/// </summary>
	public enum KeyInputEventType
	{
		StayHold
	}
}
