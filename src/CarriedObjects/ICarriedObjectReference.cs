/*
 * Declares a wrapper around a carried GameObject that a carrier module lists. It sets local and
 * world position, rotation, scale, name, shrink state and activity. It records the spawning and
 * rendering blocks, a ruleset and a level-of-detail threshold, and exposes Safe-prefixed readings
 * of position, direction and rotation. Its Carrier property links back to the ICarriedObjectModule
 * that holds it.
 */
using SeltaVel.Constructs.Blocks.Parts;
using SeltaVel.Core.Id;
using SeltaVel.Core.Unity.MeshMaking;
using SeltaVel.Core.UniverseRepresentation;
using SeltaVel.Ftd.Constructs.Modules.All.LowLodChunks;
using UnityEngine;

namespace SeltaVel.Common.CarriedObjects
{
	public interface ICarriedObjectReference : IRenderableInMeshMaker, ITransformer
	{
		void SetLocalPosition(Vector3 zero);

		void SetLocalRotation(Quaternion localRotation);

		/// <summary>
		/// Both get and set are declared, so the link to the carrier can be assigned after the
		/// reference exists.
		/// </summary>
		ICarriedObjectModule Carrier { get; set; }

		CarriedObjectReferenceRules Ruleset { get; set; }

		GameObject ObjectItself { get; }

		IAlive SpawningBlock { get; set; }

		IRenderableInChunk RenderingBlock { get; set; }

		bool AllowCutawayClipping { get; set; }

		bool ClippedToInvisibility_Cached { get; set; }

		void SetActiveBasedOnRuleset(bool activeRuleset);

		bool IsObjectActive();

		LevelOfDetail LoDThreshold { get; set; }

		/// <summary>
		/// The callback type is a delegate nested in the CarriedObjectReference class, not in this
		/// interface.
		/// </summary>
		CarriedObjectReference.DCarriedObjectUpdateCallback Callback { get; set; }

		Vector3 SafeLocalPosition { get; }

		Vector3 SafeForward { get; }

		Vector3 SafeUp { get; }

		Vector3 VirtualParentLocalPositionInConstruct { get; set; }

		Quaternion VirtualParentLocalRotationInConstruct { get; set; }

		Vector3 LocalInVehiclePosition { get; }

		Quaternion SafeLocalRotation { get; }

		bool NeedsToStayDispiteColors { get; set; }

		void SetName(string chair);

		void SetShrinkState(bool isShrinked);

		void SetForward(Vector3 forwards);

		void SetActive(bool allowed);

		void SetScale(Vector3 theScale);

		void RotateAroundLocalAxis(Vector3 axis, float angle);

		void SetRotation(Quaternion rotation);

		void SetPosition(Vector3 position);

		/// <summary>
		/// A rotation setter kept apart from SetRotation and named for calls made from any thread.
		/// </summary>
		void SetRotationFromAnyThread(Quaternion rotation);

		void SetMaterialOnAllLevels(ReferenceToComponentId materialReference, int maxLevels);

		bool AllowShrinking { get; set; }
	}
}
