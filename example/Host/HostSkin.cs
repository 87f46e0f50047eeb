/*
 * Works out the skin of the construct's blocks: once everything is linked, it takes the total mass
 * from ITotalMass, runs the full calculation, and then registers a recalculation for each fixed
 * update. The base class reaches blocks through GetObjHere and the block bounds through the six
 * min and max properties, each of which scans every block.
 */
using System;
using System.Linq;
using SeltaVel.Common.Drag;
using SeltaVel.Common.Masses;
using SeltaVel.Common.Modules;
using SeltaVel.Common.Scheduling;
using SeltaVel.Core.Timing;
using SeltaVel.Core.Types;
using SeltaVel.Modding;

namespace Example.Host
{
	/// <summary>
	/// The skin of the construct's blocks: worked out in full once everything is linked up, then
	/// for the changed positions in each fixed step.
	/// </summary>
	[ConstructModule(typeof(ISkinCalc), typeof(ISkinCalcRestricted))]
	public class HostSkin : SkinCalc<HostConstruct, HostBlock, HostPart>
	{
		public HostSkin(HostConstruct construct) : base(construct)
		{
		}

		public override void LinkUpExternallyPriorToBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyPriorToBlocksInitialising);

		public override void BlockAdded(HostBlock block, Added addType) => _construct.Reach(this, () => base.BlockAdded(block, addType));

		public override void LinkUpExternallyAfterBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyAfterBlocksInitialising);

		public override void AfterEverythingLinkedUp() => _construct.Reach(this, base.AfterEverythingLinkedUp);

		public override void EverythingLinkedUp()
		{
			_construct.Reached.Add(this);
			// Mass is fetched first, so the full calculation below already has it; it comes from
			// the module registered as ITotalMass.
			Mass = _construct.Module<ITotalMass>();
			CalculateAllCalledOnce();
			_construct.Module<ISchedulerRestricted>().RegisterForFixedUpdate((ITimeStep t) => DoAnElementRecalculation(false));
		}

		protected override IObjWithSkin GetObjHere(int x, int y, int z, bool onlyAlive)
		{
			// A linear search comparing each block's position as a Vector3i; when onlyAlive is
			// false, a dead block matches too.
			return _construct.Blocks.FirstOrDefault(b => (Vector3i) b.LocalPosition == new Vector3i(x, y, z) && (b.IsAlive || !onlyAlive));
		}

		private int Bound(Func<Vector3i, int> axis, bool max)
		{
			// With no blocks, the max is -1 and the min is 0, so a min-to-max range is empty.
			// Blocks at x 2 and 5 give minx_ 2 and maxx_ 5.
			var values = _construct.Blocks.Select(b => axis((Vector3i) b.LocalPosition)).DefaultIfEmpty(max ? -1 : 0);
			return max ? values.Max() : values.Min();
		}

		protected override int minx_ => Bound(p => p.x, false);
		protected override int maxx_ => Bound(p => p.x, true);
		protected override int miny_ => Bound(p => p.y, false);
		protected override int maxy_ => Bound(p => p.y, true);
		protected override int minz_ => Bound(p => p.z, false);
		protected override int maxz_ => Bound(p => p.z, true);
	}
}
