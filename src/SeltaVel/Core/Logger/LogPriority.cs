/*
 * The level a log line carries, printed by name in brackets.
 */
namespace SeltaVel.Core.Logger
{
	public enum LogPriority
	{
		Info,
		Important,
		Warning,
		Error
	}
}
