/*
 * Internal two-value enum: approach or receed.
 */
namespace SeltaVel.Common.Drag
{
	internal enum enumApproachReceed
	{
		approach,
		receed
	}
}
