using System;
using System.Collections.Generic;
using System.Linq;
using SeltaVel.Ui.Consoles.Interpretters;
using UnityEngine;

namespace SeltaVel.Ui.Consoles.Segments
{
	/// <summary>
	/// A part of a screen. Its elements sit in cells (row, column) and are written row by row;
	/// a segment that draws through the GUI overrides UiEntry.
	/// </summary>
	public abstract class ScreenSegmentAbstract : IScreenSegment
	{
		protected readonly ConsoleUiScreen _ourScreen;
		private readonly List<(int Row, int Column, Interpretter Element)> _cells = new List<(int Row, int Column, Interpretter Element)>();
		private Func<bool> _displayCondition;

		protected ScreenSegmentAbstract(ConsoleUiScreen ourScreen)
		{
			_ourScreen = ourScreen;
		}

		public float SpaceAbove { get; set; }

		public float SpaceBelow { get; set; }

		/// <summary>
		/// The caption written above the segment, if any.
		/// </summary>
		public string NameWhereApplicable { get; set; }

		public GUIStyle BackgroundStyleWhereApplicable { get; set; }

		public T AddInterpretter<T>(T interpretter) where T : Interpretter
		{
			(int row, int column) = NextCell();
			return AddInterpretter(interpretter, row, column);
		}

		/// <summary>
		/// Puts the element in a cell; elements sharing a cell are written in the order added.
		/// </summary>
		public T AddInterpretter<T>(T interpretter, int row, int column) where T : Interpretter
		{
			_cells.Add((row, column, interpretter));
			return interpretter;
		}

		/// <summary>
		/// The segment is written only while the function returns true.
		/// </summary>
		public ScreenSegmentAbstract SetConditionalDisplay(Func<bool> fnDisplay)
		{
			_displayCondition = fnDisplay;
			return this;
		}

		/// <summary>
		/// The next cell for an element added without one: by default a new row.
		/// </summary>
		protected virtual (int Row, int Column) NextCell() => (_cells.Count == 0 ? 0 : _cells.Max(c => c.Row) + 1, 0);

		protected bool IsFree(int row, int column) => !_cells.Any(c => c.Row == row && c.Column == column);

		protected void ClearCells()
		{
			_cells.Clear();
		}

		/// <summary>
		/// Draws the segment for one frame: here, writes each displayed element.
		/// </summary>
		protected virtual void UiEntry(ScreenSegmentDisplayOptions options)
		{
			foreach ((int Row, int Column, Interpretter Element) cell in _cells.OrderBy(c => c.Row).ThenBy(c => c.Column).ToList())
				if (cell.Element.IsDisplayed)
					cell.Element.Write(TextFrame.Current);
		}

		public void Write(TextFrame frame, ScreenSegmentDisplayOptions options)
		{
			if (_displayCondition != null && !_displayCondition())
				return;
			int at = frame.Lines.Count;
			UiEntry(options);
			frame.Flush();
			if (!string.IsNullOrEmpty(NameWhereApplicable))
				frame.Lines.Insert(at, "-- " + NameWhereApplicable + " --");
		}
	}
}
