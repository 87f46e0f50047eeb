/*
 * Chunk-control module of the host construct, registered under the full and restricted
 * chunk-control interfaces. Every lifecycle hook it overrides records the module in Reached before
 * running the base hook.
 */
using SeltaVel.Common.ChunkControls;
using SeltaVel.Common.Modules;
using SeltaVel.Core.Id;
using SeltaVel.Modding;
using UnityEngine;

namespace Example.Host
{
	[ConstructModule(typeof(IChunkControls), typeof(IChunkControlsRestricted))]
	public class HostChunkControls : MainConstructableMeshMergerCommon<HostConstruct, HostBlock, HostPart>
	{
		public HostChunkControls(HostConstruct construct) : base(construct)
		{
		}

		public override void LinkUpExternallyPriorToBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyPriorToBlocksInitialising);

		public override void BlockAdded(HostBlock block, Added addType) => _construct.Reach(this, () => base.BlockAdded(block, addType));

		public override void LinkUpExternallyAfterBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyAfterBlocksInitialising);

		/// <summary>
		/// This module also takes part in the two final linking hooks.
		/// </summary>
		public override void EverythingLinkedUp() => _construct.Reach(this, base.EverythingLinkedUp);

		public override void AfterEverythingLinkedUp() => _construct.Reach(this, base.AfterEverythingLinkedUp);

		/// <summary>
		/// Leaves the material passed in as it was.
		/// </summary>
		public override void GetInstancedMaterialIfNeeded(ComponentId matDef, ref Material material)
		{
		}
	}
}
