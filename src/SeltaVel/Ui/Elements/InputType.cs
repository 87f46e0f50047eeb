namespace SeltaVel.Ui.Elements
{
	/// <summary>
	/// What a drawn button received this frame.
	/// </summary>
	public enum InputType
	{
		None,
		Clicked,
		Left,
		Right
	}
}
