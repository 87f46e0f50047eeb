namespace SeltaVel.Ui.Tips
{
	/// <summary>
	/// Something shown to the player as a tip.
	/// </summary>
	public interface ITip
	{
		string Text { get; }
	}
}
