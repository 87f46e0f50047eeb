/*
 * Merges the construct's blocks into chunk meshes. Every block counts as a renderable, the scale
 * is one, and the controller and camera distance come from the construct. The chunks are drawn
 * each frame through a late-update callback registered with the construct's scheduler.
 */
using System.Collections.Generic;
using SeltaVel.Common.ChunkControls;
using SeltaVel.Common.ChunkCreators;
using SeltaVel.Common.Modules;
using SeltaVel.Common.Scheduling;
using SeltaVel.Constructs;
using SeltaVel.Constructs.Blocks.Parts;
using SeltaVel.Modding;
using UnityEngine;

namespace Example.Host
{
	[ConstructModule(typeof(IChunks), typeof(IChunksRestricted))]
	public class HostChunks : ConstructableMeshMergerCommon<HostConstruct, HostBlock, HostPart>
	{
		public HostChunks(HostConstruct construct) : base(construct)
		{
		}

		public override void BlockAdded(HostBlock block, Added addType) => _construct.Reach(this, () => base.BlockAdded(block, addType));

		public override void LinkUpExternallyAfterBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyAfterBlocksInitialising);

		/// <summary>
		/// The game draws the chunks after each frame.
		/// </summary>
		public override void LinkUpExternallyPriorToBlocksInitialising()
		{
			// Records itself directly, because this hook does more than the base call. The
			// scheduler module must already exist for the registration below.
			_construct.Reached.Add(this);
			base.LinkUpExternallyPriorToBlocksInitialising();
			_construct.Module<ISchedulerRestricted>().RegisterForLateUpdate(LateUpdate);
		}

		/// <summary>
		/// A block leaving the construct leaves its chunk.
		/// </summary>
		public override void BlockRemoved(HostBlock block, Removed removeType)
		{
			// Removal is not recorded in Reached.
			RenderableRemoved(block, removeType);
		}

		protected override Vector3 GetScale() => Vector3.one;

		protected override IEnumerable<IRenderableInChunk> GetAllRenderables() => _construct.Blocks;

		protected override IChunkControls GetController() => _construct.Module<IChunkControls>();

		protected override CamDistance GetCamDistance() => _construct.CamDistance;
	}
}
