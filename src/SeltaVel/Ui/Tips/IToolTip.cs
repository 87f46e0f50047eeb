namespace SeltaVel.Ui.Tips
{
	/// <summary>
	/// A tip shown while the mouse is over an element.
	/// </summary>
	public interface IToolTip : ITip
	{
	}
}
