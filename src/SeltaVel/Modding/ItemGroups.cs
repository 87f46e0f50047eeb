using System;
using System.Collections.Generic;

namespace SeltaVel.Modding
{
	/// <summary>
	/// The block groups of the configuration; each has a runtime id, its place in the list.
	/// </summary>
	public class ItemGroups
	{
		private readonly List<Guid> _groups = new List<Guid>();

		/// <summary>
		/// The group's runtime id, or -1 if the configuration has no such group.
		/// </summary>
		public int FindTheRuntimeId(Guid guid, out bool found)
		{
			int id = _groups.IndexOf(guid);
			found = id >= 0;
			return id;
		}
	}
}
