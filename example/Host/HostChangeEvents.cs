/*
 * Hooks the change-event module into the host construct. Each lifecycle hook first records the
 * module in the construct's Reached list, then runs the base behaviour.
 */
using SeltaVel.Common.ChangeEvents;
using SeltaVel.Common.Modules;
using SeltaVel.Modding;

namespace Example.Host
{
	[ConstructModule(typeof(IChangeEvents), typeof(IChangeEventsRestricted))]
	public class HostChangeEvents : ChangeEventsBase<HostConstruct, HostBlock, HostPart>
	{
		public HostChangeEvents(HostConstruct construct) : base(construct)
		{
		}

		public override void LinkUpExternallyPriorToBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyPriorToBlocksInitialising);

		/// <summary>
		/// The lambda captures block and addType, so the base call runs only after the module is
		/// recorded.
		/// </summary>
		public override void BlockAdded(HostBlock block, Added addType) => _construct.Reach(this, () => base.BlockAdded(block, addType));

		public override void LinkUpExternallyAfterBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyAfterBlocksInitialising);

		/// <summary>
		/// The host construct has no construct above it to pass a change up to.
		/// </summary>
		protected override void FlowUp(ChangeType type, int blockGroup)
		{
		}
	}
}
