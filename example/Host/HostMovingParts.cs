/*
 * Drives the construct's moving parts: each frame the scheduler calls RunUpdate with the current
 * shrink setting, and a chunk mesh is made for each material id from the construct's chunk modules
 * and camera distance.
 */
using SeltaVel.Common.ChunkControls;
using SeltaVel.Common.ChunkCreators;
using SeltaVel.Common.ChunkCreators.Chunks;
using SeltaVel.Common.Modules;
using SeltaVel.Common.MovingParts;
using SeltaVel.Common.Scheduling;
using SeltaVel.Core.Timing;

namespace Example.Host
{
	public class HostMovingParts : AllConstructMovingPartsCommon<HostConstruct, HostBlock, HostPart>
	{
		public HostMovingParts(HostConstruct construct) : base(construct)
		{
		}

		public override void BlockAdded(HostBlock block, Added addType) => _construct.Reach(this, () => base.BlockAdded(block, addType));

		public override void LinkUpExternallyAfterBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyAfterBlocksInitialising);

		/// <summary>
		/// The game turns the axes each frame, shrunk when the build view is.
		/// </summary>
		public override void LinkUpExternallyPriorToBlocksInitialising()
		{
			_construct.Reached.Add(this);
			// ShrinkMeshes is read from IChunkControls on every update rather than captured once,
			// so a change is used from the next frame on.
			_construct.Module<ISchedulerRestricted>().RegisterForUpdate((ISectorTimeStep dt) => RunUpdate(_construct.Module<IChunkControls>().ShrinkMeshes, dt));
		}

		protected override ChunkMesh CreateChunkMesh(int materialRunTimeId)
		{
			return new ChunkMesh(_construct.Module<IChunkControls>(), _construct.Module<IChunks>(), _construct.CamDistance, materialRunTimeId);
		}
	}
}
