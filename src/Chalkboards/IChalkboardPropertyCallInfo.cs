/*
 * Describes a readable numeric property with a custom flag and a description.
 */
namespace SeltaVel.Common.ChalkBoards
{
	public interface IChalkboardPropertyCallInfo
	{
		bool IsCustom { get; }

		double GetProperty();

		string DescribeProperty();
	}
}
