/*
 * Full control interface that serialises controls to a float array, restores them from one, and
 * runs on a sector fixed step.
 */
using SeltaVel.Core.Timing;
using SeltaVel.Modding;

namespace SeltaVel.Common.Controls.ConstructModules
{
	public interface IControl : IControlRestricted, IRestrictedModuleInterface, IFullModuleInterface
	{
		float[] Serialize();

		void Deserialise(float[] controls);

		void RunFixedUpdate(ISectorTimeStep dt);
	}
}
