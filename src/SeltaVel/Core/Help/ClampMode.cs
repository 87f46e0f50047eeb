namespace SeltaVel.Core.Help
{
	/// <summary>
	/// How a value is held to its limits; see Clamping.ClampThis.
	/// </summary>
	public enum ClampMode
	{
	}
}
