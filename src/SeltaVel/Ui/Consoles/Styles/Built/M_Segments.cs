/*
 * Holds three segment background styles; each StylePlus carries a group-prefixed style name, which
 * is added to every draw it records.
 */
namespace SeltaVel.Ui.Consoles.Styles.Built
{
	/// <summary>
	/// Backgrounds of screen segments.
	/// </summary>
	public class M_Segments
	{
		public readonly StylePlus OptionalSegmentDarkBackground = new StylePlus("Segments.OptionalSegmentDarkBackground");

		public readonly StylePlus OptionalSegmentBrightBackground = new StylePlus("Segments.OptionalSegmentBrightBackground");

		public readonly StylePlus OptionalSegmentDarkBackgroundWithHeader = new StylePlus("Segments.OptionalSegmentDarkBackgroundWithHeader");
	}
}
