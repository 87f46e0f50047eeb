/*
 * Registers a "Vehicle Scheduler" group of six timing profiles with a profiling collection, so
 * scheduler and vehicle work can be measured under named entries.
 */
using SeltaVel.Profiling;
using SeltaVel.Profiling.ProfileTypes;

namespace SeltaVel.Common.Scheduling
{
	public class SchedulerProfile : AbstractModule<SchedulerProfile>
	{
		public IProfile FixedUpdateCallbacks { get; private set; }

		public IProfile VehicleFixedUpdate { get; private set; }

		public IProfile VehicleUpdate { get; private set; }

		public IProfile TrackUpdate { get; private set; }

		public IProfile TrackMeshUpdate { get; private set; }

		public IProfile NetworkSynchApplyClient { get; private set; }

		/// <summary>
		/// The six properties stay null until this runs, because they have private setters and no
		/// initializers, so read them only after the module has been added.
		/// </summary>
		public override void OnAdd(IProfileCollection collection)
		{
			Grouping grouping = new Grouping(collection, "Vehicle Scheduler");
			FixedUpdateCallbacks = new BasicProfileInDefault(collection, grouping, "Vehicle Fixed Update Callbacks");
			VehicleFixedUpdate = new BasicProfileInDefault(collection, grouping, "Vehicle Fixed Update");
			VehicleUpdate = new BasicProfileInDefault(collection, grouping, "Vehicle Update");
			TrackUpdate = new BasicProfileInDefault(collection, grouping, "Track update");
			TrackMeshUpdate = new BasicProfileInDefault(collection, grouping, "Track mesh update");
			NetworkSynchApplyClient = new BasicProfileInDefault(collection, grouping, "Clientside interp");
		}
	}
}
