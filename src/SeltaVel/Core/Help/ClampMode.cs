namespace SeltaVel.Core.Help
{
	/// <summary>
	/// Clamp keeps a value within its limits; None leaves it as given.
	/// </summary>
	public enum ClampMode
	{
		Clamp,
		None
	}
}
