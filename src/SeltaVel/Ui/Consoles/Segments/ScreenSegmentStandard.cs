namespace SeltaVel.Ui.Consoles.Segments
{
	/// <summary>
	/// Elements one below the other.
	/// </summary>
	public class ScreenSegmentStandard : ScreenSegmentAbstract
	{
		public ScreenSegmentStandard(ConsoleUiScreen ourScreen) : base(ourScreen)
		{
		}
	}
}
