/*
 * Exposes the current special build view and whether an integer local position is cut away.
 */
using SeltaVel.Common.ChunkCreators;
using SeltaVel.Core.Types;
using SeltaVel.Core.Unity.MeshMaking;
using SeltaVel.Modding;

namespace SeltaVel.Common.ChunkControls
{
	public interface IChunkControlsRestricted : IRestrictedModuleInterface, IMaterialFinder
	{
		SpecialBuildView GetSpecialView();

		bool IsCutAway(Vector3i localPosition);
	}
}
