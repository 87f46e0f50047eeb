/*
 * Implements the carried-object interfaces without a GameObject. Most setters do nothing, and the
 * few that act store values in plain fields. SetLocalPosition and SetLocalRotation convert
 * virtual-parent-relative input into construct values. SetName records the name in TheSetName.
 * IsObjectActive reports ActiveNow, which the constructor sets to true and only the ActiveNow
 * setter changes, because SetActive and SetActiveBasedOnRuleset are empty. ObjectItself is never
 * assigned, so it stays null.
 */
using SeltaVel.Core.Help;
using SeltaVel.Core.Id;
using SeltaVel.Core.Timing;
using SeltaVel.Core.Unity.MeshMaking;
using SeltaVel.Core.UniverseRepresentation;
using SeltaVel.Modding.Types;
using UnityEngine;
using SeltaVel.Constructs.Blocks.Parts;

namespace SeltaVel.Common.CarriedObjects
{
    public class DummyCarriedObjectReference : ICarriedObjectReference, IRenderableInMeshMaker, ITransformer
    {
        /// <summary>
        /// Holds the construct-space result of SetLocalPosition.
        /// </summary>
        Vector3 POSITION_IN_CONSTRUCT = Vector3.zero;
        /// <summary>
        /// Holds the construct-space result of SetLocalRotation.
        /// </summary>
        Quaternion ROTATION_IN_CONSTRUCT = Quaternion.identity;

        public string TheSetName = "";

        public bool AllowShrinking { get; set; }  = true;

        /// <summary>
        /// Uses the same default ruleset as the real reference, so CarriedObjects.AddObject lists
        /// it whenever the spawning block is non-null.
        /// </summary>
        public DummyCarriedObjectReference(IAlive spawningBlock, Vector3 virtualParentLocalPositionInConstruct, Quaternion virtualParentLocalRotationInConstruct, LevelOfDetail lodThreshold)
        {
            SpawningBlock = spawningBlock;

            VirtualParentLocalPositionInConstruct = virtualParentLocalPositionInConstruct;
            VirtualParentLocalRotationInConstruct = virtualParentLocalRotationInConstruct;

            Ruleset = CarriedObjectReferenceRules.DestroyWhenBlockRemovedDeactivateWhenBlockDead;

            ActiveNow = true;
            LoDThreshold = lodThreshold;
        }

        public bool ActiveNow { get; set; }
        public bool IsNotDeleted { get; }
        public Vector3 GameWorldPosition { get; }
        public Quaternion GameWorldRotation { get; }

        public void NoLongerInMeshMaker()
        {
        }

        public void InMeshMaker()
        {
        }

        public Vector3 LocalPosition { get; }
        public Quaternion LocalRotation { get; }
        public Vector3 SafePosition { get; }
        public Quaternion SafeRotation { get; }

        /// <summary>
        /// Identity mapping: the direction comes back unchanged.
        /// </summary>
        public Vector3 SafeLocalDirectionToGlobalDirection(Vector3 local)
        {
            return local;
        }

        public void SetLocalPosition(Vector3 local)
        {
            POSITION_IN_CONSTRUCT = Transforms.LocalToGlobal(local, VirtualParentLocalPositionInConstruct, VirtualParentLocalRotationInConstruct);
        }

        public void SetLocalRotation(Quaternion localRotation)
        {
            ROTATION_IN_CONSTRUCT = Transforms.LocalRotationToGlobalRotation(localRotation, VirtualParentLocalRotationInConstruct);
        }

        public ICarriedObjectModule Carrier { get; set; }
        public CarriedObjectReferenceRules Ruleset { get; set; }
        public GameObject ObjectItself { get; }
        public IAlive SpawningBlock { get; set; }
        public IRenderableInChunk RenderingBlock { get; set; }

        public bool AllowCutawayClipping { get; set; }
        public bool ClippedToInvisibility_Cached { get; set; }

        public void SetName(string chair)
        {
            TheSetName = chair;
        }

        public void SetShrinkState(bool isShrinked)
        {
        }

        public void SetMaterialOnAllLevels(ReferenceToComponentId materialReference, int maxLevels)
        {
        }

        /// <summary>
        /// Ignores culling, so IsObjectActive stays true and RunUpdate runs the Callback every
        /// tick.
        /// </summary>
        public void SetActiveBasedOnRuleset(bool activeRuleset)
        {
        }

        public bool IsObjectActive()
        {
            return ActiveNow;
        }

        public LevelOfDetail LoDThreshold { get; set; }
        public CarriedObjectReference.DCarriedObjectUpdateCallback Callback { get; set; }
        public Vector3 SafeLocalPosition { get; set; }
        public Vector3 SafeForward { get; set; }
        public Vector3 SafeUp { get; set; }
        public Vector3 VirtualParentLocalPositionInConstruct { get; set; }
        public Quaternion VirtualParentLocalRotationInConstruct { get; set; }
        public Vector3 LocalInVehiclePosition { get; set; }
        public Quaternion SafeLocalRotation { get; }

        public bool NeedsToStayDispiteColors { get; set; }

        public void SetForward(Vector3 forwards)
        {
        }

        public void SetActive(bool allowed)
        {
        }

        public void SetScale(Vector3 theScale)
        {
        }

        public void RotateAroundLocalAxis(Vector3 axis, float angle)
        {
        }


        public void SetRotation(Quaternion rotation)
        {
        }

        public void SetPosition(Vector3 position)
        {
        }

        public void SetRotationFromAnyThread(Quaternion rotation)
        {
        }
    }
}
