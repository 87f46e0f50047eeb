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

		protected override Vector3 GetGlobalVelocity() => _construct.Rigidbody.velocity;

		protected override void CleanUp(CleanUpPhase phase)
		{
		}
	}
}
