using System.Collections.Generic;
using SeltaVel.Core.Timing;

namespace SeltaVel.Core.Threading.Pools
{
	/// <summary>
	/// The jobs of one phase of a frame.
	/// </summary>
	public class PoolPhase
	{
		private readonly List<IThreadTask> _jobs = new List<IThreadTask>();

		public void AddJob(IThreadTask job)
		{
			if (!_jobs.Contains(job)) _jobs.Add(job);
		}

		public void RemoveJob(IThreadTask job)
		{
			_jobs.Remove(job);
		}

		public void Run(ITimeStep dt)
		{
			foreach (var job in _jobs.ToArray()) job.Perform(dt);
		}
	}
}
