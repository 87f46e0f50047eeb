/*
 * Balances the construct's thrusters with no wing lift: in each fixed update the scheduler calls
 * UpdateThrusterSet. The before-blocks hook registers that call and adds the module to
 * _construct.Reached instead of calling the base, and the other four hooks go to the base class
 * through _construct.Reach.
 */
using SeltaVel.Common.Controls.Thrusters;
using SeltaVel.Common.Modules;
using SeltaVel.Common.Scheduling;
using SeltaVel.Modding;
using UnityEngine;

namespace Example.Host
{
	[ConstructModule(typeof(IJetBalancing), typeof(IJetBalancingRestricted))]
	public class HostThrusters : CommonVehicleThrusterManager<HostConstruct, HostBlock, HostPart>
	{
		public HostThrusters(HostConstruct construct) : base(construct)
		{
		}

		public override void BlockAdded(HostBlock block, Added addType) => _construct.Reach(this, () => base.BlockAdded(block, addType));

		public override void LinkUpExternallyAfterBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyAfterBlocksInitialising);

		public override void EverythingLinkedUp() => _construct.Reach(this, base.EverythingLinkedUp);

		public override void AfterEverythingLinkedUp() => _construct.Reach(this, base.AfterEverythingLinkedUp);

		/// <summary>
		/// The host construct has no wings.
		/// </summary>
		protected override void GetWingForce(out Vector3 liftPointRelativeToCom, out Vector3 liftForce)
		{
			// Zero force at the centre of mass, so wing lift adds nothing to the balance.
			liftPointRelativeToCom = Vector3.zero;
			liftForce = Vector3.zero;
		}

		/// <summary>
		/// The game brings the thruster set up to date in each fixed update.
		/// </summary>
		public override void LinkUpExternallyPriorToBlocksInitialising()
		{
			_construct.Reached.Add(this);
			_construct.Module<ISchedulerRestricted>().RegisterForFixedUpdate(UpdateThrusterSet);
		}
	}
}
