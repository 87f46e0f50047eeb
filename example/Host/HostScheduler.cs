using SeltaVel.Common.Scheduling;
using SeltaVel.Modding;

namespace Example.Host
{
	[ConstructModule(typeof(IScheduler), typeof(ISchedulerRestricted))]
	public class HostScheduler : ConstructSchedulerCommon<HostConstruct, HostBlock, HostPart>
	{
		public HostScheduler(HostConstruct construct) : base(construct)
		{
		}
	}
}
