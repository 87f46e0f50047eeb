using SeltaVel.Common.Modules;

namespace Example.Host
{
	public partial class HostPart : IConstructBlockPart
	{
	}
}
