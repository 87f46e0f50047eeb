// Stand-in for the player's key bindings: the inputs this code asks the key map about.
namespace SeltaVel.PlayerProfiles
{
	public enum KeyInputs
	{
		MouseScrollUp,
		MouseScrollDown,
	}
}
