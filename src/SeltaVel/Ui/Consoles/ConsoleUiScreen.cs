using System.Collections.Generic;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// The segments of a window, top to bottom.
	/// </summary>
	public class ConsoleUiScreen
	{
		private readonly List<ScreenSegmentAbstract> _segments = new List<ScreenSegmentAbstract>();

		public ConsoleUiScreen(ConsoleWindow window)
		{
			Window = window;
		}

		public ConsoleWindow Window { get; }

		/// <summary>
		/// Adds a segment below the others. The layer is not used.
		/// </summary>
		public void AddSegment(ScreenSegmentAbstract segment, int layer)
		{
			_segments.Add(segment);
		}

		public ScreenSegmentTable CreateTableSegment(int columns, int rows = 1, string name = null)
		{
			ScreenSegmentTable table = new ScreenSegmentTable(this, columns, rows);
			table.NameWhereApplicable = name;
			_segments.Add(table);
			return table;
		}

		public ScreenSegmentStandard CreateStandardSegment(InsertPosition position = InsertPosition.OnCursor)
		{
			ScreenSegmentStandard segment = new ScreenSegmentStandard(this);
			_segments.Add(segment);
			return segment;
		}

		public ScreenSegmentStandardHorizontal CreateStandardHorizontalSegment()
		{
			ScreenSegmentStandardHorizontal segment = new ScreenSegmentStandardHorizontal(this);
			_segments.Add(segment);
			return segment;
		}

		public ScreenSegmentHeader CreateHeader(string text, IToolTip tip, InsertPosition position = InsertPosition.OnCursor)
		{
			ScreenSegmentHeader header = new ScreenSegmentHeader(this, text, tip);
			_segments.Add(header);
			return header;
		}

		/// <summary>
		/// Adds an empty segment that only takes up space.
		/// </summary>
		public void CreateSpace(float pixels = 10f)
		{
			_segments.Add(new ScreenSegmentStandard(this) { SpaceAbove = pixels });
		}

		public void Write(TextFrame frame, ScreenSegmentDisplayOptions options)
		{
			BeforeWrite();
			foreach (ScreenSegmentAbstract segment in _segments.ToArray())
				segment.Write(frame, options);
		}

		/// <summary>
		/// Called before each frame is written.
		/// </summary>
		protected virtual void BeforeWrite()
		{
		}

		protected void Clear()
		{
			_segments.Clear();
		}
	}
}
