namespace SeltaVel.Core.Unity
{
	/// <summary>
	/// The engine layers that game objects are put on.
	/// </summary>
	public enum Layers
	{
		Default
	}
}
