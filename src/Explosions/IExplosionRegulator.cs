/*
 * Adds an explosive force at a position and radius, returning an ExplosionForce, and can be
 * disposed of.
 */
using UnityEngine;

namespace SeltaVel.Common.Explosions
{
	public interface IExplosionRegulator
	{
		ExplosionForce AddExplosiveForce(float force, Vector3 position, float radius);

		void DisposeOf();
	}
}
