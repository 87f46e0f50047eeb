using SeltaVel.Common.Obscuration;
using UnityEngine;

namespace Example.Host
{
	/// <summary>
	/// A smoke cloud in the world.
	/// </summary>
	public class HostSmoke : ISmoke
	{
		public Vector3 Position { get; set; }

		public float Radius { get; set; }

		public float Amount { get; set; }

		public float Density { get; set; }
	}
}
