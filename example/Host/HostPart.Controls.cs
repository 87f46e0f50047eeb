using SeltaVel.Common.Blockclasses.Bases;

namespace Example.Host
{
	public partial class HostPart : IBlockPart
	{
	}
}
