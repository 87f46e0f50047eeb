namespace SeltaVel.Core.Serialisation
{
	/// <summary>
	/// What a save covers; there is one kind, everything.
	/// </summary>
	public enum SaveCriteria
	{
		Everything
	}
}
