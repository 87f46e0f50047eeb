/*
 * One fixed time step that serves as both ITimeStep and ISectorTimeStep.
 */
using SeltaVel.Core.Timing;

namespace Example.Host
{
	public class TimeStep : ITimeStep, ISectorTimeStep
	{
		public TimeStep(float deltaTime)
		{
			DeltaTime = deltaTime;
		}

		public float DeltaTime { get; }
	}
}
