/*
 * Describes a callable method that takes an array of doubles and returns a double.
 */
namespace SeltaVel.Common.ChalkBoards
{
	public interface IChalkboardMethodCallInfo
	{
		int Arguments { get; }

		double CallMethod(double[] args);

		string DescribeMethod(string name);
	}
}
