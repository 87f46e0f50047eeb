namespace SeltaVel.Ui.Tips
{
	/// <summary>
	/// Where a segment sits in a pro tip.
	/// </summary>
	public enum Position
	{
		Right
	}
}
