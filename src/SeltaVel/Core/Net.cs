// Stand-in for the network: no connection, only the part this program plays, which the host sets.
namespace SeltaVel.Core
{
	public static class Net
	{
		public static NetworkType NetworkType { get; set; } = NetworkType.Server;

		public static bool IsClient => NetworkType == NetworkType.Client;
	}
}
