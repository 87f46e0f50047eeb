/*
 * Restricted view of vehicle forces that only allows adding a force.
 */
namespace SeltaVel.Common.Forces
{
	public interface IVehicleForcesRestricted
    {
        void Add(IVehicleForce force);
    }
}
