/*
 * Declares how block group listeners are added and removed, and how a ChangeType is broadcast to
 * one group or all.
 */
using SeltaVel.Modding;

namespace SeltaVel.Common.ChangeEvents
{
	public interface IChangeEventsRestricted : IRestrictedModuleInterface
	{
		void ChangeMadeToAll(ChangeType type);
		void AddListener(Listeners.IBlockGroupChangeListener listener, bool secondPass = false);
		/// <summary>
		/// Removal takes the listener's reference object and block group, not the listener itself.
		/// </summary>
		bool RemoveListener(object block, int blockGroup);
		void ChangeMade(ChangeType type, int blockGroup);
	}
}
