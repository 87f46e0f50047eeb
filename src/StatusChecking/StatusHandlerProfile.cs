/*
 * Profiling module that registers a "Status Checks" grouping with one "All" profile. StatusHandler
 * starts and finishes that profile around its update passes while profiling is active.
 */
using SeltaVel.Profiling;
using SeltaVel.Profiling.ProfileTypes;

namespace SeltaVel.Common.StatusChecking
{
	public class StatusHandlerProfile : AbstractModule<StatusHandlerProfile>
	{
		public IProfile StatusHandling
		{
			get;
			private set;
		}

		public override void OnAdd(IProfileCollection collection)
		{
			Grouping highlevel = new Profiling.ProfileTypes.Grouping(collection, "Status Checks");

			StatusHandling = new BasicProfileInDefault(collection, highlevel, "All");

		}

	}
}
