/*
 * Result of a change listener's Call: fully up to date, or call again later.
 */
namespace SeltaVel.Common.ChangeEvents
{
	public enum ChangeEffect
	{
		CompletelyUpToDate,
		CallAgainLater
	}
}
