// Stand-in for the network: whether this game is a client of a server; the host sets it, and it is false in a game of one.
namespace SeltaVel.Core
{
	public static class Net
	{
		public static bool IsClient;
	}
}
