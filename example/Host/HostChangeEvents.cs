using SeltaVel.Common.ChangeEvents;
using SeltaVel.Modding;

namespace Example.Host
{
	[ConstructModule(typeof(IChangeEvents), typeof(IChangeEventsRestricted))]
	public class HostChangeEvents : ChangeEventsBase<HostConstruct, HostBlock, HostPart>
	{
		public HostChangeEvents(HostConstruct construct) : base(construct)
		{
		}

		/// <summary>
		/// The host construct has no construct above it to pass a change up to.
		/// </summary>
		protected override void FlowUp(ChangeType type, int blockGroup)
		{
		}
	}
}
