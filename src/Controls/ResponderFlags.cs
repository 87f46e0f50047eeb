/*
 * Flags for responders; AddInstantToBaseline is the only bit defined.
 */
using System;

namespace SeltaVel.Common.Controls
{
	[Flags]
	public enum ResponderFlags
	{
		None = 0,
		AddInstantToBaseline = 1
	}
}
