/*
 * Covers the construct's blocks with box colliders. An added block grows an existing collider
 * whose end it sits just past, or else gets a one-cell collider from the pool. Removal drops a
 * collider that held only that cell, and otherwise tells the low-detail chunks the collider
 * changed. Lookups scan every cell of every collider.
 */
using System;
using SeltaVel.Common.Colliders;
using SeltaVel.Common.Modules;
using SeltaVel.Core.Collections.Arrays;
using SeltaVel.Core.Pooling;
using SeltaVel.Core.Types;
using SeltaVel.Ftd.Constructs.Modules.All.Colliders;
using SeltaVel.Modding;
using UnityEngine;

namespace Example.Host
{
	/// <summary>
	/// The game's colliders of a construct: a block next to the end of a collider, along the axis
	/// it is stretched on, grows it; any other block takes a new collider from the pool.
	/// </summary>
	[ConstructModule(typeof(IColliders), typeof(ICollidersRestricted))]
	public class HostColliders : AbstractAllConstructModule<HostConstruct, HostBlock, HostPart>, IColliders
	{
		public HostColliders(HostConstruct construct) : base(construct)
		{
		}

		public override void LinkUpExternallyPriorToBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyPriorToBlocksInitialising);

		public override void LinkUpExternallyAfterBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyAfterBlocksInitialising);

		public ColliderHandler ColliderStorage { get; } = new ColliderHandler();

		public IStorage<IBigCollider> ColliderArray => null;

		public ILowLods LowLodChunks => _construct.Module<ILowLods>();

		public override void BlockAdded(HostBlock block, Added addType)
		{
			_construct.Reached.Add(this);
			var cell = (Vector3i) block.LocalPosition;
			foreach (IBigCollider collider in ColliderStorage.ColliderList)
			{
				Vector3i low = collider.GetLocalPositionByIndex(0), high = collider.GetLocalPositionByIndex(collider.volume - 1);
				for (int axis = 0; axis < 3; axis++)
				{
					// A stretched collider grows only along its long axis. For one spanning
					// (0,0,0) to (2,0,0), y and z are skipped, while a single-cell collider may
					// grow on any axis.
					if (collider.volume > 1 && (high - low)[axis] == 0) continue;
					Vector3i step = Vector3i.zero;
					step[axis] = 1;
					// Index 0, 1 or 2 picks x, y or z. A block at (3,0,0) extends that collider
					// right, and one at (-1,0,0) extends it left.
					if (cell == high + step) new Action[] {collider.ExtendRight, collider.ExtendUp, collider.ExtendForward}[axis]();
					else if (cell == low - step) new Action[] {collider.ExtendLeft, collider.ExtendDown, collider.ExtendBackward}[axis]();
					else continue;
					// Stops after the first extension, so a block grows at most one collider.
					return;
				}
			}

			BigCollider made = Pooler.GetPool<DynamicColliderPool>().TakeCollider();
			made.transform.parent = _construct.Transform;
			made.Setup(this);
			// The new collider sits on the block's cell with a size of one on each axis.
			made.SetLocalPositionAndScale((Vector3) cell, new Vector3i(1, 1, 1));
			ColliderStorage.Add(made);
		}

		/// <summary>
		/// A block removed leaves its collider, which goes if it covered nothing else.
		/// </summary>
		public override void BlockRemoved(HostBlock block, Removed removeType)
		{
			IBigCollider collider = ColliderAt((Vector3i) block.LocalPosition);
			// A cell covered by no collider gives null here and falls through to BlockChanged,
			// which then does nothing.
			if (collider?.volume == 1) ColliderStorage.Remove(collider);
			else BlockChanged(block);
		}

		/// <summary>
		/// The collider covering the block is built again.
		/// </summary>
		public void BlockChanged(HostBlock block)
		{
			IBigCollider collider = ColliderAt((Vector3i) block.LocalPosition);
			if (collider != null) LowLodChunks.ColliderChanged(collider);
		}

		public IBigCollider ColliderAt(Vector3i cell)
		{
			foreach (IBigCollider collider in ColliderStorage.ColliderList)
				for (int i = 0; i < collider.volume; i++)
					if (collider.GetLocalPositionByIndex(i) == cell)
						return collider;
			return null;
		}

		public bool SetEnabled(bool onOff) => ColliderStorage.SetEnabled(onOff);

		public void ScrappingBegins()
		{
		}

		public bool ColliderToElement(Vector3 globalPointToFind, BigCollider CT, out Vector3i point)
		{
			point = (Vector3i) _construct.SafeGlobalToLocal(globalPointToFind);
			return _construct.BlockAt(point) != null;
		}

		public object GetCollisionClass() => this;

		public object GetAllConstructClass() => _construct;

		public void ActivateAroundThisLocation(Vector3i LP)
		{
		}

		protected override void CleanUp(CleanUpPhase phase)
		{
			// Only the internal clean-up phase empties the collider storage.
			if (phase == CleanUpPhase.Internal) ColliderStorage.CleanUp();
		}
	}
}
