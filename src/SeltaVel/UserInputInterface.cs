// Stand-in for the game's player input: the construct the player is operating on is the one the host names.
namespace SeltaVel
{
	public static class UserInputInterface
	{
		public static object OperatingOn;

		public static bool IsOperatingOn(object construct)
		{
			return construct != null && construct == OperatingOn;
		}
	}
}
