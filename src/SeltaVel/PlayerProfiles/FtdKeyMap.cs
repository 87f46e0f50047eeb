// Stand-in for the player's key bindings: each input keeps its default key.
using UnityEngine;

namespace SeltaVel.PlayerProfiles
{
	public class FtdKeyMap
	{
		public KeyCode GetKeyDef(KeyInputsFtd input)
		{
			return KeyCode.L;
		}
	}
}
