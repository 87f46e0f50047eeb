/*
 * Wraps a Unity GameObject carried by a block and keeps its pose relative to a virtual parent
 * placed at a fixed position and rotation within the construct. Setters write the Unity transform
 * and, under LOCK, refresh cached virtual-parent-relative position and rotation. The Safe
 * properties read only these caches and combine them with the virtual parent and the carrier's
 * ILocalsToGlobals, so they never touch the Unity transform. SetActive and SetActiveBasedOnRuleset
 * each turn the GameObject on only when both the requested flag and the ruleset flag allow it. The
 * Carrier must be assigned, as CarriedObjects.AddObject does, before Safe world-space values can
 * be read.
 */
using System;
using SeltaVel.Constructs.Blocks.Parts;
using SeltaVel.Core;
using SeltaVel.Core.Help;
using SeltaVel.Core.Id;
using SeltaVel.Core.Threading.Callbacks;
using SeltaVel.Core.Timing;
using SeltaVel.Core.Unity.MeshMaking;
using SeltaVel.Core.UniverseRepresentation;
using SeltaVel.Modding;
using SeltaVel.Modding.Types;
using JetBrains.Annotations;
using UnityEngine;

namespace SeltaVel.Common.CarriedObjects
{
    public class CarriedObjectReference : ICarriedObjectReference, IRenderableInMeshMaker, ITransformer
    {
        /// <summary>
        /// Guards the cached virtual-parent-relative position and rotation, which other threads
        /// read through the Safe properties.
        /// </summary>
        public readonly object LOCK = new object();
        /// <summary>
        /// Signature of the per-tick hook that CarriedObjects.RunUpdate calls only while the
        /// GameObject is active.
        /// </summary>
        public delegate void DCarriedObjectUpdateCallback(ICarriedObjectReference obj, ITimeStep dt);

        /// <summary>
        /// Queues world rotations from SetRotationFromAnyThread; its ApplyTo writes them to the
        /// transform later.
        /// </summary>
        GameWorldRotationCallback gameWorldRotationCallback;
        /// <summary>
        /// Queues activation changes from SetActive; its ApplyTo calls SetActive on the GameObject.
        /// </summary>
        OurCallback callback;

        /// <summary>
        /// Activation requested through SetActive, kept apart from the ruleset flag so that neither
        /// can switch the object on while the other says off.
        /// </summary>
        private bool ActiveNow;


        /// <summary>
        /// Current shrink state; SetShrinkState scales only when this changes, so repeated calls do
        /// not compound.
        /// </summary>
        protected bool _isShrinked = false;

        public bool AllowShrinking { get; set; }  = true;

        /// <summary>
        ///     It is important that we do not randomly turn the object back on when activating it based on the system
        ///     we should only do this if it is still active based on the ruleset.
        ///     We only rely on this internal information for speed reasons
        /// </summary>
        System.Nullable<bool> ActiveBasedOnRuleSet = null;

        /// <summary>
        /// ObjectItself must be assigned before InitialiseActiveNow runs, because that reads its
        /// activeInHierarchy; under unit testing ActiveNow starts true without touching the
        /// GameObject.
        /// </summary>
        public CarriedObjectReference(IAlive spawningBlock, GameObject theObjectForBlockSpace,
            Vector3 virtualParentLocalPositionInConstruct, Quaternion virtualParentLocalRotationInConstruct,
            LevelOfDetail lodThreshold)
        {
            // Null when the block does not implement IRenderableInChunk; CarriedObjects.ColorLogic
            // then returns white, so special views never hide this object.
            RenderingBlock = spawningBlock as IRenderableInChunk;

            SpawningBlock = spawningBlock;

            ObjectItself = theObjectForBlockSpace;

            VirtualParentLocalPositionInConstruct = virtualParentLocalPositionInConstruct;
            VirtualParentLocalRotationInConstruct = virtualParentLocalRotationInConstruct;

            Ruleset = CarriedObjectReferenceRules.DestroyWhenBlockRemovedDeactivateWhenBlockDead;
            ActiveNow = Constants.Get.IsUnitTesting || InitialiseActiveNow();
            LoDThreshold = lodThreshold;

            callback = new OurCallback(this);
            gameWorldRotationCallback = new GameWorldRotationCallback(this);
        }

        public override string ToString()
        {
            return ObjectItself?.name ?? "No object";
        }

        bool InitialiseActiveNow()
        {
            return ObjectItself.activeInHierarchy;
        }

        public DCarriedObjectUpdateCallback Callback { get; set; } = null;

        public GameObject ObjectItself { get; private set; }
        public bool ClippedToInvisibility_Cached { get; set; }
        public Vector3 VirtualParentLocalPositionInConstruct { get; set; }
        public Quaternion VirtualParentLocalRotationInConstruct { get; set; }
        public CarriedObjectReferenceRules Ruleset { get; set; }
        public IAlive SpawningBlock { get; set; }

        [CanBeNull] public IRenderableInChunk RenderingBlock { get; set; }
        public ICarriedObjectModule Carrier { get; set; }

        public bool IsNotDeleted
        {
            get { return !SpawningBlock.IsDeleted; }
        }

        public Quaternion GameWorldRotation
        {
            get { return ObjectItself.transform.rotation; }
        }

        public LevelOfDetail LoDThreshold { get; set; } = LevelOfDetail.RenderEverythingPossible;

        /// <summary>
        /// Shows and hides the GameObject directly, bypassing both ActiveNow and the ruleset flag.
        /// </summary>
        public void NoLongerInMeshMaker()
        {
            ObjectItself.gameObject.SetActive(true);
        }

        public void InMeshMaker()
        {
            ObjectItself.gameObject.SetActive(false);
        }

        /// <summary>
        /// Does nothing when there is no GameObject, the material is not found, or it has no Unity
        /// material.
        /// </summary>
        public void SetMaterialOnAllLevels(ReferenceToComponentId materialReference, int maxLevels)
        {
            if (ObjectItself != null)
            {
                bool found;
                MaterialDefinition mat = Configured.i.Materials.Find(materialReference, out found);
                if (found && mat.Material != null)
                {
                    SetMaterialOnLevel(ObjectItself.transform, mat.Material, 0, maxLevels);
                }
            }
        }

        public void SetMaterialOnAllLevels(MaterialDefinition materialComponent, int maxLevels)
        {
            if (ObjectItself != null)
            {
                if (materialComponent != null && materialComponent.Material != null)
                {
                    SetMaterialOnLevel(ObjectItself.transform, materialComponent.Material, 0, maxLevels);
                }
            }
        }

        /// <summary>
        /// Recursive walk where the root is level 0. With maxLevels 1 the root and its children are
        /// painted, and grandchildren reach level 2 and return. A negative maxLevels paints
        /// nothing. It assigns sharedMaterial, so Unity makes no per-renderer material copy.
        /// </summary>
        private void SetMaterialOnLevel(Transform Parent, Material material, int level, int maxLevels)
        {
            if (level > maxLevels)
            {
                return;
            }

            MeshRenderer thisrend = Parent.GetComponent<MeshRenderer>();

            if (thisrend != null)
            {
                thisrend.sharedMaterial = material;
            }

            SkinnedMeshRenderer thisrendSkinned = Parent.GetComponent<SkinnedMeshRenderer>();
            if (thisrendSkinned != null)
            {
                thisrendSkinned.sharedMaterial = material;
            }

            level++;

            foreach (Transform T in Parent)
            {
                SetMaterialOnLevel(T, material, level, maxLevels);
            }
        }

        public void SetShrinkState(bool newShrinkState)
        {
            if (AllowShrinking)
            {
                if (newShrinkState != _isShrinked)
                {
                    _isShrinked = newShrinkState;

                    // 0.4 × 2.5 = 1, so shrinking and then unshrinking restores the original
                    // scale.
                    float zoom = _isShrinked ? 0.4f : 2.5f;
                    ObjectItself.transform.localScale = ObjectItself.transform.localScale * zoom;
                }
            }
        }

        /// <summary>
        /// Sets the world-space forward, then reads the resulting rotation back through
        /// LocalRotation so the cache holds it relative to the virtual parent.
        /// </summary>
        public void SetForward(Vector3 forward)
        {
            ObjectItself.transform.forward = forward;
            lock (LOCK)
            {
                _safeLocalRotationRelativeToVirtualParent = LocalRotation;
            }
        }

        public void SetRotation(Quaternion r)
        {
            ObjectItself.transform.rotation = r;
        }

        /// <summary>
        /// Callable off the main thread because it only queues the rotation.
        /// </summary>
        public void SetRotationFromAnyThread(Quaternion r)
        {
            gameWorldRotationCallback.Enqueue(r);
        }

        /// <summary>
        /// r is relative to the virtual parent; it is combined with
        /// VirtualParentLocalRotationInConstruct for the transform, while the cache stores r as
        /// given.
        /// </summary>
        public void SetLocalRotation(Quaternion r)
        {
            if (ObjectItself.transform == null)
            {
                return;
            }

            ObjectItself.transform.localRotation = Transforms.LocalRotationToGlobalRotation(r,
                VirtualParentLocalRotationInConstruct);

            lock (LOCK)
            {
                _safeLocalRotationRelativeToVirtualParent = r;
            }
        }

        /// <summary>
        /// Moves at most angleChange degrees toward the target. From 0° toward 90° with angleChange
        /// 10, it ends at 10°.
        /// </summary>
        public void LerpLocalRotation(Quaternion r, float angleChange)
        {
            Quaternion start = ObjectItself.transform.localRotation;
            Quaternion end = Transforms.LocalRotationToGlobalRotation(r, VirtualParentLocalRotationInConstruct);

            end = Quaternion.RotateTowards(start, end, angleChange);

            ObjectItself.transform.localRotation = end;
        }


        public Vector3 Forward
        {
            get { return ObjectItself.transform.forward; }
        }

        public Quaternion LocalRotation
        {
            get
            {
                // Inverse of the conversion in SetLocalRotation, giving the rotation relative to
                // the virtual parent.
                return Transforms.GlobalRotationToLocalRotation(ObjectItself.transform.localRotation,
                       VirtualParentLocalRotationInConstruct);
            }
        }

        public Quaternion Rotation
        {
            get { return ObjectItself.transform.rotation; }
        }

        public void SetActiveBasedOnRuleset(bool activeRuleset)
        {
            // Done so we don't keep running SetActive repeatedly. Essential for speed
            if (activeRuleset != ActiveBasedOnRuleSet)
            {
                ActiveBasedOnRuleSet = activeRuleset;

                // Turning off applies at once. Turning on happens only if SetActive has not
                // switched the object off, so culling never revives a deactivated object.
                if (ActiveBasedOnRuleSet == false)
                {
                    ObjectItself.SetActive(false);
                }
                else
                {
                    if (ActiveNow)
                    {
                        ObjectItself.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Changes are queued rather than applied. Deactivation is always queued. Activation is
        /// queued only when the ruleset flag is true; while it is null or false the object stays
        /// hidden until SetActiveBasedOnRuleset turns it on.
        /// </summary>
        public void SetActive(bool active)
        {
            if (active == ActiveNow)
            {
                return;
            }
            ActiveNow = active;

            if (ActiveNow == false)
            {
                callback.Enqueue(false);
            }
            else
            {
                if (ActiveBasedOnRuleSet == true)
                {
                    callback.Enqueue(true);
                }
            }
        }

        public void RotateAroundLocalAxis(Vector3 axisLocal, float amount)
        {
            // The local axis is taken into world space by the current rotation before rotating by
            // amount degrees; the cache is refreshed afterwards.
            ObjectItself.transform.RotateAround(ObjectItself.transform.rotation * axisLocal, amount);
            lock (LOCK)
            {
                _safeLocalRotationRelativeToVirtualParent = LocalRotation;
            }
        }

        /// <summary>
        /// Rotation relative to the virtual parent, written by the rotation setters under LOCK.
        /// </summary>
        Quaternion _safeLocalRotationRelativeToVirtualParent = Quaternion.identity;

        public Quaternion SafeLocalRotation
        {
            get
            {
                lock (LOCK)
                {
                    return _safeLocalRotationRelativeToVirtualParent;
                }
            }
        }

        public bool AllowCutawayClipping { get; set; } = true;

        public bool NeedsToStayDispiteColors { get; set; }

        /// <summary>
        /// Converts the cached rotation into construct space, then into world space via the
        /// carrier. The nested lock in SafeLocalInVehicleRotation re-enters on the same thread.
        /// </summary>
        public Quaternion SafeRotation
        {
            get
            {
                lock (LOCK)
                {
                    return Carrier.Transforms.SafeLocalRotationToGlobalRotation(SafeLocalInVehicleRotation);
                }
            }
        }

        /// <summary>
        /// Rotates a direction given in this object's frame by SafeRotation.
        /// </summary>
        public Vector3 SafeLocalDirectionToGlobalDirection(Vector3 local)
        {
            return Transforms.LocalDirectionToGlobalDirection(local, SafeRotation);
        }

        public Quaternion SafeLocalInVehicleRotation
        {
            get
            {
                lock (LOCK)
                {
                    return Transforms.LocalRotationToGlobalRotation(_safeLocalRotationRelativeToVirtualParent,
                           VirtualParentLocalRotationInConstruct);
                }
            }
        }

        public Vector3 SafeUp
        {
            get
            {
                lock (LOCK)
                {
                    return Carrier.Transforms.SafeLocalDirectionToGlobalDirection(SafeLocalInVehicleUp);
                }
            }
        }

        /// <summary>
        /// Up in the cached frame, then rotated by the virtual parent's rotation, giving
        /// construct-space up.
        /// </summary>
        public Vector3 SafeLocalInVehicleUp
        {
            get
            {
                lock (LOCK)
                {
                    return Transforms.LocalDirectionToGlobalDirection(_safeLocalRotationRelativeToVirtualParent * Vector3.up,
                           VirtualParentLocalRotationInConstruct);
                }
            }
        }

        public Vector3 SafeForward
        {
            get
            {
                lock (LOCK)
                {
                    return Carrier.Transforms.SafeLocalDirectionToGlobalDirection(SafeLocalInVehicleForward);
                }
            }
        }

        /// <summary>
        /// The same as SafeLocalInVehicleUp, using forward instead of up.
        /// </summary>
        public Vector3 SafeLocalInVehicleForward
        {
            get
            {
                lock (LOCK)
                {
                    return Transforms.LocalDirectionToGlobalDirection(_safeLocalRotationRelativeToVirtualParent * Vector3.forward,
                           VirtualParentLocalRotationInConstruct);
                }
            }
        }


        /// <summary>
        /// Position relative to the virtual parent, written by SetPosition and SetLocalPosition
        /// under LOCK.
        /// </summary>
        Vector3 _safeLocalPositionRelativeToVirtualParent = Vector3.zero;

        public Vector3 GameWorldPosition
        {
            get { return ObjectItself.transform.position; }
        }

        /// <summary>
        /// Takes a world position and reads back the transform's localPosition, which is in its
        /// parent's frame, to rebuild the virtual-parent-relative cache.
        /// </summary>
        public void SetPosition(Vector3 p)
        {
            ObjectItself.transform.position = p;

            lock (LOCK)
            {
                _safeLocalPositionRelativeToVirtualParent = Transforms.GlobalToLocal(ObjectItself.transform.localPosition,
                    VirtualParentLocalPositionInConstruct, VirtualParentLocalRotationInConstruct);
            }
        }

        /// <summary>
        /// Returns the cache rather than reading the transform.
        /// </summary>
        public Vector3 LocalPosition
        {
            get { return SafeLocalPosition; }
        }

        /// <summary>
        /// p is relative to the virtual parent; the transform receives its construct-space
        /// equivalent and the cache stores p.
        /// </summary>
        public void SetLocalPosition(Vector3 p)
        {
            ObjectItself.transform.localPosition = Transforms.LocalToGlobal(p, VirtualParentLocalPositionInConstruct,
                VirtualParentLocalRotationInConstruct);

            lock (LOCK)
            {
                _safeLocalPositionRelativeToVirtualParent = p;
            }
        }

        /// <summary>
        /// Raw transform localPosition in the parent's frame; CarriedObjects.LimitsChanged tests
        /// this against the cutaway limits.
        /// </summary>
        public Vector3 LocalInVehiclePosition
        {
            get { return ObjectItself.transform.localPosition; }
        }

        public Vector3 SafeLocalPosition
        {
            get
            {
                lock (LOCK)
                {
                    return _safeLocalPositionRelativeToVirtualParent;
                }
            }
        }

        public Vector3 SafePosition
        {
            get
            {
                lock (LOCK)
                {
                    return Carrier.Transforms.SafeLocalToGlobal(SafeLocalInVehiclePosition);
                }
            }
        }

        /// <summary>
        /// Cached position converted back into construct space; SafePosition passes it to the
        /// carrier for world space.
        /// </summary>
        public Vector3 SafeLocalInVehiclePosition
        {
            get
            {
                lock (LOCK)
                {
                    return Transforms.LocalToGlobal(_safeLocalPositionRelativeToVirtualParent,
                           VirtualParentLocalPositionInConstruct, VirtualParentLocalRotationInConstruct);
                }
            }
        }

        /// <summary>
        /// Destroys the GameObject at once, then passes RemovalType.None so the carrier only
        /// removes this reference from its list without acting on the GameObject again.
        /// </summary>
        public void Destroy()
        {
            if (ObjectItself != null)
            {
                UnityEngine.Object.DestroyImmediate(ObjectItself);
            }
            if (Carrier != null)
            {
                Carrier.Destroy(this, RemovalType.None);
            }
        }

        public void SetScale(Vector3 localScale)
        {
            ObjectItself.transform.localScale = localScale;
        }

        public void SetName(string name)
        {
            ObjectItself.name = name;
        }


        /// <summary>
        /// Uses the object's own activeSelf flag, which reflects queued SetActive changes only once
        /// they have been applied.
        /// </summary>
        public bool IsObjectActive()
        {
            return ObjectItself.activeSelf;
        }

        public class OurCallback : CallbackWithObject<CarriedObjectReference, bool>
        {
            public OurCallback(CarriedObjectReference obj) : base(obj)
            {
            }

            protected override void ApplyTo(CarriedObjectReference obj, bool toApply)
            {
                obj.ObjectItself.SetActive(toApply);
            }
        }

        public class GameWorldRotationCallback : CallbackWithObject<CarriedObjectReference, Quaternion>
        {
            public GameWorldRotationCallback(CarriedObjectReference obj) : base(obj)
            {
            }

            protected override void ApplyTo(CarriedObjectReference obj, Quaternion toApply)
            {
                obj.ObjectItself.transform.rotation = toApply;
            }
        }
    }
}
