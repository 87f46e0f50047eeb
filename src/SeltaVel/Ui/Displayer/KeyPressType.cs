namespace SeltaVel.Ui.Displayer
{
	public enum KeyPressType
	{
		/// <summary>
		/// Pressed down this frame.
		/// </summary>
		Single
	}
}
