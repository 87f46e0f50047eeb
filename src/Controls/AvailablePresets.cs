/*
 * Flags of control presets; each is a separate bit, so presets combine.
 */
using System;

namespace SeltaVel.Common.Controls
{
	[Flags]
	public enum AvailablePresets
	{
		None = 0,
		Propulsion = 1,
		Helicopter = 2,
		Wheel = 4
	}
}
