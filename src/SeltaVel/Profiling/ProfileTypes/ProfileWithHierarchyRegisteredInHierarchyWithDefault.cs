/*
 * A named timing that passes all its arguments to BasicProfileInDefault and adds nothing of its
 * own.
 */
namespace SeltaVel.Profiling.ProfileTypes
{
	public class ProfileWithHierarchyRegisteredInHierarchyWithDefault : BasicProfileInDefault
	{
		public ProfileWithHierarchyRegisteredInHierarchyWithDefault(IProfileCollection collection, Grouping grouping, string name) : base(collection, grouping, name)
		{
		}
	}
}
