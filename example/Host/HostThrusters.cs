using SeltaVel.Common.Controls.Thrusters;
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

		/// <summary>
		/// The host construct has no wings.
		/// </summary>
		protected override void GetWingForce(out Vector3 liftPointRelativeToCom, out Vector3 liftForce)
		{
			liftPointRelativeToCom = Vector3.zero;
			liftForce = Vector3.zero;
		}

		/// <summary>
		/// The game brings the thruster set up to date in each fixed update.
		/// </summary>
		public override void LinkUpExternallyPriorToBlocksInitialising()
		{
			_construct.Module<ISchedulerRestricted>().RegisterForFixedUpdate(UpdateThrusterSet);
		}
	}
}
