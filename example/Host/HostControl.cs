/*
 * A control module for the host construct, registered under IControl and IControlRestricted. Each
 * lifecycle hook first records this module in the construct's Reached list and then runs the base
 * behaviour. The prior-to-blocks hook records itself and registers the control loop for the
 * scheduler's second fixed update.
 */
using SeltaVel.Common.Controls.ConstructModules;
using SeltaVel.Common.Controls.Thrusters;
using SeltaVel.Common.Modules;
using SeltaVel.Common.Scheduling;
using SeltaVel.Modding;

namespace Example.Host
{
	[ConstructModule(typeof(IControl), typeof(IControlRestricted))]
	public class HostControl : ConstructableControlBase<HostConstruct, HostBlock, HostPart>
	{
		public HostControl(HostConstruct construct) : base(construct)
		{
		}

		public override void BlockAdded(HostBlock block, Added addType) => _construct.Reach(this, () => base.BlockAdded(block, addType));

		public override void LinkUpExternallyAfterBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyAfterBlocksInitialising);

		public override void EverythingLinkedUp() => _construct.Reach(this, base.EverythingLinkedUp);

		public override void AfterEverythingLinkedUp() => _construct.Reach(this, base.AfterEverythingLinkedUp);

		/// <summary>
		/// The construct's thruster manager.
		/// </summary>
		protected override IJetBalancingRestricted JetBalancing
		{
			get => _construct.Module<IJetBalancingRestricted>();
			// Assignments are dropped because the getter looks the module up on the construct at
			// every read.
			set { }
		}

		/// <summary>
		/// The game runs the control loop in each fixed update, after the thrusters are brought up
		/// to date.
		/// </summary>
		public override void LinkUpExternallyPriorToBlocksInitialising()
		{
			// Added directly rather than through Reach, since no base hook runs here.
			_construct.Reached.Add(this);
			_construct.Module<ISchedulerRestricted>().RegisterForFixedUpdateTwo(RunFixedUpdate);
		}
	}
}
