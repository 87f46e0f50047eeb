using System.Collections.Generic;

namespace SeltaVel.Ui.Tips
{
	/// <summary>
	/// A tip built from segments, each placed at a position.
	/// </summary>
	public class ProTip
	{
		public readonly List<KeyValuePair<Position, ProTipSegment_BarWithTextOnIt>> Segments = new List<KeyValuePair<Position, ProTipSegment_BarWithTextOnIt>>();

		public void Add(Position position, ProTipSegment_BarWithTextOnIt segment)
		{
			Segments.Add(new KeyValuePair<Position, ProTipSegment_BarWithTextOnIt>(position, segment));
		}
	}
}
