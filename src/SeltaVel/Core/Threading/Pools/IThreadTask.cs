using SeltaVel.Core.Timing;

namespace SeltaVel.Core.Threading.Pools
{
	/// <summary>
	/// A job that a pool phase performs each step.
	/// </summary>
	public interface IThreadTask
	{
		bool HasToBeFinishedAtTheEndOfThePhase { get; }

		bool HasToBeFinishedAtTheEndOfTheFrame { get; }

		void Perform(ITimeStep dt);
	}
}
