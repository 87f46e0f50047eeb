namespace SeltaVel.Ui.Consoles.Segments
{
	/// <summary>
	/// Elements side by side in one row.
	/// </summary>
	public class ScreenSegmentStandardHorizontal : ScreenSegmentAbstract
	{
		private int _count;

		public ScreenSegmentStandardHorizontal(ConsoleUiScreen ourScreen) : base(ourScreen)
		{
		}

		protected override (int Row, int Column) NextCell() => (0, _count++);
	}
}
