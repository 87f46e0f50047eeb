using UnityEngine;

namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// The key an input is bound to.
	/// </summary>
	public class KeyDef
	{
		public KeyDef(KeyCode key)
		{
			Key = key;
		}

		public KeyCode Key { get; }
	}
}
