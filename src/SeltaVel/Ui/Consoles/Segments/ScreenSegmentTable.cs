using SeltaVel.Ui.Consoles.Interpretters;

namespace SeltaVel.Ui.Consoles.Segments
{
	/// <summary>
	/// Elements in a grid of columns and rows. Elements added without a cell fill the free cells
	/// in table order; the grid grows as needed.
	/// </summary>
	public class ScreenSegmentTable : ScreenSegmentAbstract
	{
		public enum TableOrder
		{
			LeftToRight,
			TopToBottom
		}

		private int _columns;
		private int _rows;

		public TableOrder eTableOrder;

		public ScreenSegmentTable(ConsoleUiScreen ourScreen, int columns, int rows) : base(ourScreen)
		{
			_columns = columns;
			_rows = rows;
		}

		public bool SqueezeTable { get; set; } = true;

		/// <summary>
		/// Empties the table and gives it a new size.
		/// </summary>
		public void Resize(int columns, int rows)
		{
			_columns = columns;
			_rows = rows;
			ClearCells();
		}

		/// <summary>
		/// Puts the filler in every free cell of the table's size.
		/// </summary>
		public void FillEmpty(Interpretter filler)
		{
			for (int row = 0; row < _rows; row++)
				for (int column = 0; column < _columns; column++)
					if (IsFree(row, column))
						AddInterpretter(filler, row, column);
		}

		protected override (int Row, int Column) NextCell()
		{
			int columns = _columns > 0 ? _columns : 1;
			int rows = _rows > 0 ? _rows : 1;
			for (int i = 0; ; i++)
			{
				int row = eTableOrder == TableOrder.TopToBottom ? i % rows : i / columns;
				int column = eTableOrder == TableOrder.TopToBottom ? i / rows : i % columns;
				if (IsFree(row, column))
					return (row, column);
			}
		}
	}
}
