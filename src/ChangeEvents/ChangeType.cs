/*
 * Flags enum of change kinds; each value is its own bit, so adds and removes combine.
 */
using System;

namespace SeltaVel.Common.ChangeEvents
{
	[Flags]
	public enum ChangeType
	{
		None = 0,
		PermanentAdd = 1,
		PermanentRemove = 2,
		TemporaryAdd = 4,
		TemporaryRemove = 8
	}
}
