using UnityEngine;

namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// Short names of keys, as shown on key tips: Alpha1 is "1", UpArrow is "Up".
	/// </summary>
	public static class UnityKeyDescriptions
	{
		public static string Convert(KeyCode key)
		{
			return key.ToString().Replace("Alpha", "").Replace("Arrow", "");
		}
	}
}
