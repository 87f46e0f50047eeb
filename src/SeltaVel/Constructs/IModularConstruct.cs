namespace SeltaVel.Constructs
{
	/// <summary>
	/// A construct that carries modules.
	/// </summary>
	public interface IModularConstruct
	{
	}
}
