/*
 * Holds settable flags for showing strafe and hover, misc axis, extra drives, custom axis and
 * advanced settings.
 */
namespace SeltaVel.Common.Controls.Uis
{
	public interface IVisibilityFlags
	{
		bool ShowStrafeAndHover { get; set; }

		bool ShowMiscAxis { get; set; }

		bool ShowExtraDrives { get; set; }

		bool ShowCustomAxis { get; set; }

		bool ShowAdvSettings { get; set; }
	}
}
