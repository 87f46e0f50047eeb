using SeltaVel.Core.Geometry;
using UnityEngine;

namespace Example.Host
{
	/// <summary>
	/// The box around a target in the world.
	/// </summary>
	public class HostBox : IAABB
	{
		public HostBox(Vector3 min, Vector3 max)
		{
			m = min;
			M = max;
		}

		public Vector3 m { get; }

		public Vector3 M { get; }

		public Vector3 center => (m + M) / 2f;
	}
}
