using SeltaVel.Common.Scheduling;
using SeltaVel.Modding;

namespace Example.Host
{
	[ConstructModule(typeof(IScheduler), typeof(ISchedulerRestricted), OnClient = true)]
	public class HostScheduler : ConstructSchedulerCommon<HostConstruct, HostBlock, HostPart>
	{
		public HostScheduler(HostConstruct construct) : base(construct)
		{
		}
	}
}
