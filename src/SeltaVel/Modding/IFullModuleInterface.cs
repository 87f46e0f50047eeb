namespace SeltaVel.Modding
{
	/// <summary>
	/// The interface a module is found by with full access.
	/// </summary>
	public interface IFullModuleInterface
	{
	}
}
