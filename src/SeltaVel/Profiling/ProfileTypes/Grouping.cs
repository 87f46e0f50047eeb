/*
 * Holds a group's name; the collection passed in is not kept.
 */
namespace SeltaVel.Profiling.ProfileTypes
{
	public class Grouping
	{
		public Grouping(IProfileCollection collection, string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}
