using System;

namespace SeltaVel.Common.ExternalAccess
{
	/// <summary>
	/// Flags can be combined: Visual | Radar = 10.
	/// </summary>
	[Flags]
	public enum ObscurationType
	{
		None = 0,
		Air = 1,
		Visual = 2,
		IR = 4,
		Radar = 8,
		Sonar = 16
	}
}
