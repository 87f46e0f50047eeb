using SeltaVel.Core.Timing;

namespace SeltaVel.Core.Threading.Pools
{
	/// <summary>
	/// Jobs run once a frame in phases, then the last phase.
	/// </summary>
	public class Pool
	{
		public static readonly PoolPhase LastPhase = new PoolPhase();

		public readonly PoolPhase[] Phases = {new PoolPhase(), new PoolPhase(), new PoolPhase()};

		public void Run(ITimeStep dt)
		{
			foreach (var phase in Phases) phase.Run(dt);
			LastPhase.Run(dt);
		}
	}
}
