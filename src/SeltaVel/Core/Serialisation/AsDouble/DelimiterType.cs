/*
 * The delimiter's number, arrayEntry being 0, follows a NaN to mark it.
 */
namespace SeltaVel.Core.Serialisation.AsDouble
{
	public enum DelimiterType
	{
		arrayEntry
	}
}
