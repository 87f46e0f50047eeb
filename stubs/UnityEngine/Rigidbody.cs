// Stand-in for the Unity engine: Rigidbody, no simulation; it keeps its settings and records every force and torque it is given.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass { get; set; } = 1f;

		/// <summary>Local to the transform.</summary>
		public Vector3 centerOfMass { get; set; }

		public Vector3 worldCenterOfMass => transform is null ? centerOfMass : transform.TransformPoint(centerOfMass);

		public Vector3 velocity { get; set; }

		public Vector3 angularVelocity { get; set; }

		public bool useGravity { get; set; } = true;

		public bool isKinematic { get; set; }

		/// <summary>World forces, in call order.</summary>
		public readonly List<Vector3> Forces = new List<Vector3>();

		/// <summary>The mode of each entry of Forces.</summary>
		public readonly List<ForceMode> ForceModes = new List<ForceMode>();

		/// <summary>World torques, in call order; AddForceAtPosition adds its moment about the world centre of mass.</summary>
		public readonly List<Vector3> Torques = new List<Vector3>();

		public Vector3 TotalForce => Sum(Forces);

		public Vector3 TotalTorque => Sum(Torques);

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			Forces.Add(force);
			ForceModes.Add(mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			Torques.Add(torque);
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			Torques.Add(Vector3.Cross(position - worldCenterOfMass, force));
		}

		public void ClearForces()
		{
			Forces.Clear();
			ForceModes.Clear();
			Torques.Clear();
		}

		/// <summary>The copy keeps the settings, not the recorded forces.</summary>
		internal override Component Clone() => new Rigidbody
		{
			mass = mass, centerOfMass = centerOfMass, velocity = velocity, angularVelocity = angularVelocity, useGravity = useGravity, isKinematic = isKinematic
		};

		private static Vector3 Sum(List<Vector3> list)
		{
			Vector3 sum = Vector3.zero;
			foreach (Vector3 v in list)
				sum += v;
			return sum;
		}
	}
}
