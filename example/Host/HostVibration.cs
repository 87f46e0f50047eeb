/*
 * Supplies the vibration module with the construct's rigidbody velocity and passes three lifecycle
 * hooks to the base class through _construct.Reach. It overrides cleanup with a body that does
 * nothing in any phase.
 */
using SeltaVel.Common.Modules;
using SeltaVel.Common.Vibrations;
using SeltaVel.Modding;
using UnityEngine;

namespace Example.Host
{
	[ConstructModule(typeof(IVibration), typeof(IVibrationRestricted))]
	public class HostVibration : VibrationModule<HostConstruct, HostBlock, HostPart>
	{
		public HostVibration(HostConstruct construct) : base(construct)
		{
		}

		public override void LinkUpExternallyPriorToBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyPriorToBlocksInitialising);

		public override void BlockAdded(HostBlock block, Added addType) => _construct.Reach(this, () => base.BlockAdded(block, addType));

		public override void LinkUpExternallyAfterBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyAfterBlocksInitialising);

		/// <summary>
		/// Read from the rigidbody on each call.
		/// </summary>
		protected override Vector3 GetGlobalVelocity() => _construct.Rigidbody.velocity;

		protected override void CleanUp(CleanUpPhase phase)
		{
		}
	}
}
