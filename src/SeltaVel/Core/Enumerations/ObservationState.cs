namespace SeltaVel.Core.Enumerations
{
	/// <summary>
	/// How much of a construct the player can see.
	/// </summary>
	public enum ObservationState
	{
		Visible,
		Hidden,
		NotLookedAt,
		ActivelyWatched,
		Away,
		Closest
	}
}
