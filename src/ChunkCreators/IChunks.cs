/*
 * Declares the full chunk module. It counts vertices, lists mesh filters, and updates all chunks
 * or their view limits. It is told when renderables are added, removed or change chunk type. It
 * also receives thrown-back blocks and, through its restricted part, accepts colorers.
 */
using System.Collections.Generic;
using SeltaVel.Common.ChunkCreators.Chunks;
using SeltaVel.Common.ChunkCreators.Colorers;
using SeltaVel.Common.Modules;
using SeltaVel.Constructs.Blocks.Parts;
using SeltaVel.Constructs.Modules.Main.ChunkControls;
using SeltaVel.Core.Enumerations;
using SeltaVel.Modding;
using UnityEngine;

namespace SeltaVel.Common.ChunkCreators
{
	public interface IChunks : IChunksRestricted, IRestrictedModuleInterface, IMeshThrowback, IFullModuleInterface
	{
		int VertexCount { get; }

		List<MeshFilter> GetAllFilters();

		void UpdateAll();

		void UpdateAllLimits(Limits x, Limits y, Limits z);

		/// <summary>
		/// Takes the block and its runtime material id, the same pair BlockThrownBack receives.
		/// </summary>
		void BlockChangedChunkType(IRenderableInChunk B, int materialRunTimeId);

		void RenderableAdded(IRenderableInChunk decoration);

		void RenderableRemoved(IRenderableInChunk decoration, Removed removeType);
	}
}
