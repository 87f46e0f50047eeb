using UnityEngine;

namespace SeltaVel.Core.Units
{
	/// <summary>
	/// A force as a unit direction and a size in newtons.
	/// </summary>
	public struct Force
	{
		public Force(Vector3 direction, double newtons)
		{
			Direction = direction.normalized;
			N = newtons;
		}

		public Vector3 Direction { get; }

		public double N { get; }

		public Vector3 UnityVector => Direction * (float)N;
	}
}
