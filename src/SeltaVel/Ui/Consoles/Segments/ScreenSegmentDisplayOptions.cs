using SeltaVel.Ui.Consoles.Styles.Built;
using UnityEngine;

namespace SeltaVel.Ui.Consoles.Segments
{
	/// <summary>
	/// What a segment is given to draw with: its window's rectangle and the styles.
	/// </summary>
	public class ScreenSegmentDisplayOptions
	{
		public readonly Rect MasterRect;

		public readonly BuiltStyles _s;

		public ScreenSegmentDisplayOptions(Rect masterRect, BuiltStyles styles)
		{
			MasterRect = masterRect;
			_s = styles;
		}
	}
}
