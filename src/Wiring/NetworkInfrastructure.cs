/*
 * Base for nodes and connections that stores the owning network and returns itself as its own
 * network interface.
 */
namespace SeltaVel.Common.Wiring
{
	public abstract class NetworkInfrastructure : INetworkInterface
	{

		public INetworkInterface NetworkInterface
		{
			get { return this; }
		}

		public INetwork Network
		{
			get;
			set;
		}

		protected NetworkInfrastructure()
		{
		}

	}
}
