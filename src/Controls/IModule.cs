/*
 * Links a module to its control user, settable both ways.
 */
namespace SeltaVel.Common.Controls
{
	public interface IModule
	{
		IControlUser User { get; set; }
	}
}
