using UnityEngine;

namespace SeltaVel.Ui.Displayer
{
	/// <summary>
	/// Key checks for the windows, read from the engine's key input.
	/// </summary>
	public class EventWrapper
	{
		public bool CheckKeyPress(KeyCode key, KeyPressType type)
		{
			return Input.GetKeyDown(key);
		}
	}
}
