using System;

namespace SeltaVel.Core.Id
{
	/// <summary>
	/// A configured component: its lasting id, and its runtime id in this run.
	/// </summary>
	public class ComponentId
	{
		public Guid Guid;

		public int RuntimeId;
	}
}
