/*
 * Reports mesh display state and can replace a material, passed by ref, with an instanced one.
 */
using SeltaVel.Core.Id;
using UnityEngine;

namespace SeltaVel.Common.ChunkCreators.Chunks
{
	public interface IMeshDisplayOptions
	{
		bool ShrinkMeshes { get; }

		SpecialBuildView SpecialView { get; }

		bool ActiveLod { get; }

		bool SecondCamActiveLod { get; }

		void GetInstancedMaterialIfNeeded(ComponentId matDef, ref Material material);
	}
}
