using UnityEngine;

namespace SeltaVel.Core.Geometry
{
	/// <summary>
	/// An axis-aligned bounding box: m is the minimum corner, M the maximum corner.
	/// </summary>
	public interface IAABB
	{
		Vector3 m { get; }

		Vector3 M { get; }

		Vector3 center { get; }
	}
}
