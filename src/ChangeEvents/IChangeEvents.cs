using SeltaVel.Modding;

namespace SeltaVel.Common.ChangeEvents
{
	/// <summary>
	/// The full change-events module: the restricted calls, under the module's full interface.
	/// </summary>
	public interface IChangeEvents : IChangeEventsRestricted, IRestrictedModuleInterface, IFullModuleInterface
	{
	}
}
