namespace SeltaVel.Modding
{
	/// <summary>
	/// The interface a module is found by with restricted access.
	/// </summary>
	public interface IRestrictedModuleInterface
	{
	}
}
