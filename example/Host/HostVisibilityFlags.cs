using SeltaVel.Common.Controls.Uis;

namespace Example.Host
{
	/// <summary>
	/// The player's choice of the responder sections to show; all hidden at first.
	/// </summary>
	public class HostVisibilityFlags : IVisibilityFlags
	{
		public bool ShowStrafeAndHover { get; set; }

		public bool ShowMiscAxis { get; set; }

		public bool ShowExtraDrives { get; set; }

		public bool ShowCustomAxis { get; set; }

		public bool ShowAdvSettings { get; set; }
	}
}
