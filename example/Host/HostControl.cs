using SeltaVel.Common.Controls.ConstructModules;
using SeltaVel.Common.Controls.Thrusters;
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

		/// <summary>
		/// The construct's thruster manager.
		/// </summary>
		protected override IJetBalancingRestricted JetBalancing
		{
			get => _construct.Module<IJetBalancingRestricted>();
			set { }
		}

		/// <summary>
		/// The game runs the control loop in each fixed update, after the thrusters are brought up
		/// to date.
		/// </summary>
		public override void LinkUpExternallyPriorToBlocksInitialising()
		{
			_construct.Module<ISchedulerRestricted>().RegisterForFixedUpdateTwo(RunFixedUpdate);
		}
	}
}
