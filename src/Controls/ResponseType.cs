/*
 * Flags of response types, each a separate bit so they combine.
 */
using System;

namespace SeltaVel.Common.Controls
{
	[Flags]
	public enum ResponseType
	{
		None = 0,
		Instant = 1,
		NonReversable = 2,
		Any = 4
	}
}
