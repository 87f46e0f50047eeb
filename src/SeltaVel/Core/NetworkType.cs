namespace SeltaVel.Core
{
	/// <summary>
	/// The part this program plays in a network game.
	/// </summary>
	public enum NetworkType
	{
		Server,
		Client
	}
}
