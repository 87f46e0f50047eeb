using System;

namespace SeltaVel.Core.Id
{
	/// <summary>
	/// A saved reference to a configured component, by its lasting id.
	/// </summary>
	public class ReferenceToComponentId
	{
		public Guid Reference;
	}
}
