/*
 * Builds the construct's low-detail chunks: each block found by position becomes a coloured
 * element, the colliders come from the IColliders module, and the work is run by the scheduler.
 * Instead of calling the base, the before-blocks hook adds the module to _construct.Reached and
 * registers two scheduled calls, while the other hooks go through _construct.Reach.
 */
using System.Collections.Generic;
using SeltaVel.Common.Colliders;
using SeltaVel.Common.Modules;
using SeltaVel.Common.Scheduling;
using SeltaVel.Constructs;
using SeltaVel.Core.Types;
using SeltaVel.Modding;
using UnityEngine;

namespace Example.Host
{
	[ConstructModule(typeof(ILowLods), typeof(ILowLodsRestricted))]
	public class HostLowLods : ConstructableLowLodChunkMakerBase<HostConstruct, HostBlock, HostPart>
	{
		public HostLowLods(HostConstruct construct) : base(construct)
		{
		}

		public override void BlockAdded(HostBlock block, Added addType) => _construct.Reach(this, () => base.BlockAdded(block, addType));

		public override void LinkUpExternallyAfterBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyAfterBlocksInitialising);

		/// <summary>
		/// The game rebuilds the changed colliders each fixed step, and draws after each frame.
		/// </summary>
		public override void LinkUpExternallyPriorToBlocksInitialising()
		{
			_construct.Reached.Add(this);
			var scheduler = _construct.Module<ISchedulerRestricted>();
			scheduler.RegisterForFixedUpdate(RunFixedUpdate);
			scheduler.RegisterForLateUpdate(LateUpdateRender);
		}

		protected override CamDistance GetCamDistanceModule() => _construct.CamDistance;

		/// <summary>
		/// Reads the collider list anew from the IColliders module on each call.
		/// </summary>
		public override IEnumerable<IBigCollider> GetAllColliders() => _construct.Module<IColliders>().ColliderStorage.ColliderList;

		/// <summary>
		/// True only where a block sits at the position; the colour is then the block's Color, and
		/// white is given when there is no block.
		/// </summary>
		protected override bool IsElement(Vector3i localPosition, out Color color)
		{
			HostBlock block = _construct.BlockAt(localPosition);
			color = block?.Color ?? Color.white;
			return block != null;
		}
	}
}
