// Stand-in for the player's key bindings: no key is bound, so an axis reads 0.
namespace SeltaVel.PlayerProfiles
{
	public class FsKeyMap
	{
		public float GetAxis(KeyInputs positive, KeyInputs negative)
		{
			return 0f;
		}
	}
}
