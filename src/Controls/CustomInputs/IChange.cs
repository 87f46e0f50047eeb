/*
 * Notifies that something changed, with a flag for a local-only change.
 */
namespace SeltaVel.Common.Controls.CustomInputs
{
	public interface IChange
	{
		void Changed(bool localOnly);
	}
}
