/*
 * Adds the driver entry points to the restricted registration API: FixedUpdate and Update with
 * both time steps, LateUpdate, BeforeFixedUpdate and TransformShifted.
 */
using SeltaVel.Core.Timing;
using SeltaVel.Modding;

namespace SeltaVel.Common.Scheduling
{
    public interface IScheduler : ISchedulerRestricted, IRestrictedModuleInterface, IFullModuleInterface
    {
        void FixedUpdate(ITimeStep timeStep, ISectorTimeStep sectorTimeStep);
        void Update(ITimeStep timeStep, ISectorTimeStep sectorTimeStep);

        void LateUpdate();

        void TransformShifted();

        void BeforeFixedUpdate(ITimeStep dt);
    }
}
