/*
 * Extends the restricted chunk controls with toggles for shrinking and special view, switches for
 * main and second-camera level of detail, and a once-per-frame mesh update. It also exposes the X,
 * Y and Z view limits and checks whether they changed.
 */
using SeltaVel.Common.ChunkCreators;
using SeltaVel.Common.ChunkCreators.Chunks;
using SeltaVel.Constructs.Modules.Main.ChunkControls;
using SeltaVel.Core.Unity.MeshMaking;
using SeltaVel.Modding;

namespace SeltaVel.Common.ChunkControls
{
	public interface IChunkControls : IChunkControlsRestricted, IRestrictedModuleInterface, IMaterialFinder, IMeshDisplayOptions, IFullModuleInterface
	{
		void ToggleShrink();

		void ToggleSpecialView();

		void SetLodEnabled(bool b);

		void SetSecondCamLodEnabled(bool b);

		bool UpdateMeshesOncePerFrame();

		void SetSpecialView(SpecialBuildView view);

		bool AreLimitsChanged();

		Limits XViewLimits { get; }

		Limits YViewLimits { get; }

		Limits ZViewLimits { get; }
	}
}
