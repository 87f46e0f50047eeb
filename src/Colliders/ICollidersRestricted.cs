/*
 * Declares access to a construct's collider storage and collider array, its low-LOD chunks and
 * collision classes, a hook for when scrapping begins, and activation around a local cell.
 */
using SeltaVel.Core.Collections.Arrays;
using SeltaVel.Core.Types;
using SeltaVel.Core.Unity;
using SeltaVel.Ftd.Constructs.Modules.All.Colliders;
using SeltaVel.Ftd.Constructs.Modules.All.LowLodChunks;
using SeltaVel.Modding;
using UnityEngine;

namespace SeltaVel.Common.Colliders
{
	public interface ICollidersRestricted : IRestrictedModuleInterface
	{
		void ScrappingBegins();

		ColliderHandler ColliderStorage { get; }

		IStorage<IBigCollider> ColliderArray { get; }

		/// <summary>
		/// Looks for the integer cell under a global point within a given BigCollider and returns a
		/// bool, with the cell as an out value.
		/// </summary>
		bool ColliderToElement(Vector3 globalPointToFind, BigCollider CT, out Vector3i point);

		ILowLods LowLodChunks { get; }

		object GetCollisionClass();

		object GetAllConstructClass();

		void ActivateAroundThisLocation(Vector3i LP);
	}
}
