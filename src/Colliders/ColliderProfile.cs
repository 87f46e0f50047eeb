/*
 * Profiling module that creates six named timing entries in one "Misc." group when it is added to
 * a profile collection.
 */
using SeltaVel.Profiling;
using SeltaVel.Profiling.ProfileTypes;

namespace SeltaVel.Common.Colliders
{
	public class ColliderProfile : AbstractModule<ColliderProfile>
	{
		public IProfile FixedRebuild { get; private set; }

		public IProfile ActivateDeactivate { get; private set; }

		public IProfile OnCollisionEnterConstruct { get; private set; }

		public IProfile OnCollisionEnterConstructApplyDamage { get; private set; }

		public IProfile ThreadedCollisionDamage { get; private set; }

		public IProfile TractorBeamRun { get; private set; }

	    /// <summary>
	    /// The profile properties stay null until this runs. Every entry is built with the same
	    /// collection and grouping, so all six appear together under "Misc.".
	    /// </summary>
	    public override void OnAdd(IProfileCollection collection)
		{
			Grouping profileType = new Grouping(collection, "Misc.");
			FixedRebuild = new BasicProfileInDefault(collection, profileType, "Fixed rebuild");
			ActivateDeactivate = new BasicProfileInDefault(collection, profileType, "(de)activate");
			OnCollisionEnterConstruct = new BasicProfileInDefault(collection, profileType, "vehicle on collision enter");
			OnCollisionEnterConstructApplyDamage = new BasicProfileInDefault(collection, profileType, "Apply collision damage");
			TractorBeamRun = new BasicProfileInDefault(collection, profileType, "Run tractor beam");
			ThreadedCollisionDamage = new BasicProfileInDefault(collection, profileType, "Threaded collision damage");
		}
	}
}
